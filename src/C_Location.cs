/*
 * One level that C_Game switches on and off. StartLocation resets every item to its start,
 * restarts the sea children and slides the item panel in from the right. On its first Start the
 * location also fades the camera overlay to clear.
 */
using UnityEngine;
using System.Collections;
using System;

public class C_Location : MonoBehaviour
{
    public GameObject mh_items;
    public GameObject mh_sea;
    public bool m_isstart;
    public int m_indexMusic;

    void Awake()
    {
    }

    void Start()
    {
        StartCoroutine(Blackout(true));
        m_isstart = true;
    }

    void Update()
    {

    }

    public C_Location f_SetEnable(bool _flag)
    {
        gameObject.SetActive(_flag);
        return this;
    }

    public void StartLocation()
    {
        foreach (Transform t in mh_items.transform)
        {
            t.GetComponent<C_ItemScale>().StartPos();
        }
        // Any exception in the sea loop, such as a child without C_MoveSea or an unset mh_sea, is
        // swallowed so the panel still slides in.
        try
        {
            foreach (Transform t in mh_sea.transform)
            {
                t.GetComponent<C_MoveSea>().StartSea();
            }
        }
        catch (Exception)
        { }
        // mh_items needs a C_Border; StartPlashka places it beyond the right edge and moves it in.
        mh_items.GetComponent<C_Border>().StartPlashka();
    }
    IEnumerator Blackout(bool inverse)
    {
        Material tempMaterial = Camera.main.GetComponentInChildren<Renderer>().material;
        Color tempColor = tempMaterial.GetColor("_Color");
        if (!inverse)
        {
            while (tempColor.a < 1)
            {
                yield return new WaitForEndOfFrame();
                tempColor.a += 0.02f;
                tempMaterial.SetColor("_Color", tempColor);
            }
        }
        else if (inverse)
        {
            while (tempColor.a > 0)
            {
                yield return new WaitForEndOfFrame();
                tempColor.a -= 0.02f;
                tempMaterial.SetColor("_Color", tempColor);
            }
        }

    }


}
