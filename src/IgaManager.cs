using UnityEngine;

/// <summary>
/// Starts the IgaWorks SDK and shows its promotion. Sits on UModule's GameObject.
/// </summary>
public class IgaManager : MonoBehaviour
{
    private const string PROMOTION_SPACE = "promotion";

    public void Init()
    {
        IgaWorksUnityPlugin.Init();
    }

    public void ShowPromtion()
    {
        IgaWorksUnityPlugin.ShowPromotion(PROMOTION_SPACE);
    }
}
