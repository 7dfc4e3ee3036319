/*
 * Button handlers that move the small banner ad to the top or bottom centre through the
 * ManagerGoogle singleton.
 */
using UnityEngine;

public class MoveBanner : MonoBehaviour
{
    public void MoeToTop()
    {
        ManagerGoogle.Instance.RepositionSmallBanner(AdmobAd.AdLayout.Top_Centered);
    }
    public void MoeToBottom()
    {
        ManagerGoogle.Instance.RepositionSmallBanner(AdmobAd.AdLayout.Bottom_Centered);
    }
}
