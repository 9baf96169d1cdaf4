using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

/// <summary>
/// Time and network helpers for Menu and UModule.
/// </summary>
public static class MyUtil
{
    /// NIST 시간 서버 (daytime protocol, TCP 13)
    public static string nistHost = "time.nist.gov";

    /// <summary>
    /// Reads the server's daytime line, "JJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *", as local
    /// time. The machine's clock is used when no answer comes in time.
    /// </summary>
    public static DateTime GetNistTime()
    {
        try
        {
            using (TcpClient client = new TcpClient())
            {
                if (client.ConnectAsync(nistHost, 13).Wait(1500))
                {
                    client.ReceiveTimeout = 1500;
                    string[] parts = new StreamReader(client.GetStream()).ReadToEnd().Trim().Split(' ');
                    return DateTime.ParseExact(parts[1] + " " + parts[2], "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                }
            }
        }
        catch (Exception)
        {
        }

        return DateTime.Now;
    }

    public static int MyGetWeekOfYear()
    {
        return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(GetNistTime(), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }

    /// <summary>
    /// The last _startOfWeek on or before _date.
    /// </summary>
    public static DateTime StartOfWeek(DateTime _date, DayOfWeek _startOfWeek)
    {
        int diff = (7 + (_date.DayOfWeek - _startOfWeek)) % 7;
        return _date.AddDays(-diff).Date;
    }

    public static DateTime EndOfWeek(DateTime _date, DayOfWeek _startOfWeek)
    {
        return StartOfWeek(_date, _startOfWeek).AddDays(6);
    }

    public static bool CheckInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
