/*
 * Runs play. A left click raycasts onto an item and drags it while the button is held; on release
 * the item reports a hit or a miss, and each plays its own sound. When every sibling item is
 * placed, the location's background animations play, and after three seconds the screen fades to
 * opaque. The game then switches to a random location not played recently and fades back in.
 * Blackout and NextLocation call each other to chain the fade out, the swap and the fade in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Game : MonoBehaviour
{
    /// <summary>
    /// The location currently shown; it stays null until NextLocation first runs.
    /// </summary>
    private C_Location mc_location;
    /// <summary>
    /// The item being dragged; it is set by a mouse-down hit and cleared on release.
    /// </summary>
    private C_ItemScale m_C_ItemScale;
    private Ray m_ray;
    private RaycastHit m_hit;
    private int level;
    public C_Music mc_music;
    public List<C_Location> ml_locations = new List<C_Location>();
    /// <summary>
    /// The most recently finished locations, kept to three, which NextLocation will not pick again.
    /// </summary>
    private List<C_Location> ml_lastlocas = new List<C_Location>();
    public C_Menu mc_menu;

    void Awake()
    {

    }

    void Start()
    {
        foreach (C_Location t in ml_locations)
        {
            t.f_SetEnable(false);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(m_ray, out m_hit, 50.0f))
            {
                if (m_hit.collider.CompareTag("item"))
                {
                    // f_ScaleUp returns null for an item already placed, so clicking a placed item
                    // starts no drag.
                    m_C_ItemScale = m_hit.collider.GetComponent<C_ItemScale>().f_ScaleUp();
                }
            }
        }

        if (Input.GetMouseButtonUp(0) && m_C_ItemScale != null)
        {
            if (m_C_ItemScale.ComparePos())
            {
                mc_music.PlayAction(0);
            }
            else
            {
                mc_music.PlayAction(1);
            }
            bool flag = false;
            // Scans every child of the dropped item's parent, including the item itself; flag ends
            // true if any of them is still unplaced.
            foreach (Transform t in m_C_ItemScale.transform.parent)
            {
                if (!t.GetComponent<C_ItemScale>().m_SetOnMaket)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                ml_lastlocas.Add(mc_location);
                // Adding first and then dropping the oldest at a count of four keeps the three
                // latest locations.
                if (ml_lastlocas.Count == 4)
                { ml_lastlocas.RemoveAt(0); }


                mc_music.PlayAction(2);
                Transform t1 = mc_location.transform;
                Transform temp = t1.Find("bg/sun");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/1");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/2");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/3");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/1_2");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/2_2");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                temp = t1.Find("bg/sea/3_2");
                if (temp != null)
                { temp.gameObject.GetComponent<Animation>().Play(); }
                StartCoroutine(Zadergka());
            }
            m_C_ItemScale = null;
        }

        if (Input.GetMouseButton(0))
        {
            if (m_C_ItemScale != null)
                m_C_ItemScale.f_Move();
        }
    }

    IEnumerator Zadergka()
    {
        yield return new WaitForSeconds(3);
        // If the menu is open when the delay ends, no fade starts and no next location is loaded
        // from here.
        if (!mc_menu.m_isMenu)
        {
            StartCoroutine(Blackout(false));
        }
    }

    public void NextLocation()
    {
        C_Menu.f_StartInter();
        if (mc_location != null)
        {
            mc_location.f_SetEnable(false);
        }
        bool flag = true;
        // Rerolls until the pick is not in ml_lastlocas. Indices 0 to 29 are drawn, so
        // ml_locations must hold at least 30 entries.
        while (flag)
        {
            flag = false;
            level = Random.Range(0, 30);
            for(int i=0; i<ml_lastlocas.Count; i++)
            {
                if(ml_lastlocas[i]==ml_locations[level])
                {
                    flag = true;
                }
            }
        }
        mc_location = ml_locations[level].f_SetEnable(true);
        // The reset only runs when m_isstart is true, and C_Location sets it in its Start, so it
        // applies to a location that has been active before.
        if (mc_location.m_isstart)
        {
            mc_location.StartLocation();
        }
        StartCoroutine(Blackout(true));
    }

    IEnumerator Blackout(bool inverse)
    {
        
        // Fades the alpha of the first Renderer under the main camera by 0.02 per frame, so a full
        // fade takes about 50 frames. The alpha can overshoot slightly past 0 or 1.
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
            // Once the screen is opaque, this loads the next location, which starts the inverse
            // fade back to clear.
            NextLocation();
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
