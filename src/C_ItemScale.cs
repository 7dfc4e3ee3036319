/*
 * A draggable item that remembers its starting local position and x scale. When picked up it grows
 * to unit scale and its z is set to -5, and it follows the pointer while held. On release it
 * either snaps to mh_Point or eases back to its start, and StartPos restores the initial state for
 * a new round.
 */
using UnityEngine;
using System.Collections;

public class C_ItemScale : MonoBehaviour
{
    private float m_scaleMin;
    private Vector3 m_start;

    public bool m_SetOnMaket;
    public Transform mh_Point;

    void Awake()
    {
    }

    void Start()
    {
        // These start values are captured once; BackItem and StartPos return to them, using the x
        // scale for both x and y.
        m_scaleMin = transform.localScale.x;
        m_start = transform.localPosition;
        m_SetOnMaket = false;
    }

    void Update()
    {

    }

    public C_ItemScale f_ScaleUp()
    {
        if (m_SetOnMaket)
        { return null; }
        // Stops a running return so it does not pull the item back while it is being dragged.
        StopCoroutine("BackItem");
        transform.localScale = Vector3.one;
        transform.position = new Vector3(transform.position.x, transform.position.y, -5);
        return this;
    }

    public void f_ScaleDown()
    {
        StartCoroutine("BackItem");
    }

    public void f_Move()
    {
        Vector3 a = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(a.x, a.y, transform.position.z);
    }

    public void f_SetOnMaket()
    {
        transform.position = new Vector3(mh_Point.transform.position.x, mh_Point.transform.position.y, mh_Point.transform.position.z);
        m_SetOnMaket = true;
    }

    public bool ComparePos()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Compares only x and y, using the pointer position rather than the item's; anything
        // within 0.8 world units of mh_Point counts as placed.
        if (Vector2.Distance(new Vector2(mh_Point.transform.position.x, mh_Point.transform.position.y), new Vector2(pos.x, pos.y)) < 0.8f)
        {
            f_SetOnMaket();
            return true;
        }
        else
        {
            f_ScaleDown();
            return false;
        }
    }

    public void StartPos()
    {
        transform.localPosition = m_start;
        transform.localScale = new Vector3(m_scaleMin, m_scaleMin, 1);
        m_SetOnMaket = false;
    }
    IEnumerator BackItem()
    {
        while (Vector3.Distance(transform.localPosition, m_start) > 0.05f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, m_start, Time.deltaTime * 10);
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(m_scaleMin, m_scaleMin, 1), Time.deltaTime * 10);
            yield return null;
        }
    }
}
