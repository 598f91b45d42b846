/*
 * Fades a full-screen sprite between transparent and opaque. m_alpha.x holds the current alpha and
 * m_alpha.y the target, with -1 meaning no target. maskIn, maskOut and cam_mask messages set a
 * target and show the overlay. Update then steps the alpha each frame, hides the overlay when it
 * reaches 0, and runs the callbacks queued by maskIn when it reaches the target, leaving the
 * overlay opaque.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class MaskManager : MonoBehaviour, IMessage
{
    public static MaskManager _instance = null;
    public GameObject m_gui;

    private bool m_update = false;
    /// <summary>
    /// Length of a full fade: each frame moves alpha by deltaTime / m_speed, so at 60 fps a value
    /// of 0.5 adds about 0.033 per frame. Only cam_mask messages change it, and the value stays in
    /// force for later fades.
    /// </summary>
    private float m_speed = 1;
    private List<EventDelegate> m_eventList = new List<EventDelegate>();
    private Vector2 m_alpha = new Vector2();
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        m_alpha.y = -1;
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        if (_instance != null)
        {
            GameObject.Destroy(this.gameObject);
            _instance = null;
        }
    }

    /// <summary>
    /// Replaces any callback still waiting; a call without a target leaves none, so an earlier
    /// caller's callback is dropped.
    /// </summary>
    public void maskIn(EventDelegate target = null)
    {
        m_eventList.Clear();
        
        if (target != null)
        {
            m_eventList.Add(target);
        }

        m_alpha.y = 1;
        m_gui.SetActive(true);
        m_update = true;

        Debug.Log("mask ui set maskIn");
    }

    /// <summary>
    /// Leaves queued callbacks in place; they run only if a later fade-in completes before another
    /// maskIn clears them.
    /// </summary>
    public void maskOut()
    {
        m_alpha.y = 0;
        m_gui.SetActive(true);
        m_update = true;

        Debug.Log("mask ui set maskOut");
    }

    void eventCut()
    {
        EventDelegate.Execute(m_eventList);
        m_eventList.Clear();
    }

    void IMessage.net_message(s_net_message message)
    {

    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "cam_mask")
        {
            string state = (string)message.m_string[0];
            // The speed arrives as text and is parsed with the invariant culture, so "0.5" reads
            // the same in every locale. black_in goes through maskIn without a target, which also
            // clears queued callbacks.
            m_speed = float.Parse((string)message.m_string[1], CultureInfo.InvariantCulture);

            if (state == "black_in")
            {
                m_alpha.y = 1;
                m_gui.SetActive(true);
                maskIn();
            }
            else if (state == "black_out")
            {
                m_alpha.y = 0;
                m_gui.SetActive(true);
                maskOut();
            }
        }
    }

    void Update()
    {
        if (!m_gui.activeSelf)
        {
            return;
        }

        if (m_update)
        {
            // A fade-out requested while the overlay is already transparent ends here without
            // another animated frame.
            if (m_alpha.y == 0 && m_alpha.x == 0)
            {
                Debug.Log("mask ui set false");
                m_gui.SetActive(false);
                m_update = false;
            }

            if (m_alpha.x > m_alpha.y)
            {
                // Fading out: on reaching 0 the overlay is hidden and the target goes back to -1.
                m_alpha.x -= Time.deltaTime / m_speed;
                if (m_alpha.x <= 0)
                {
                    Debug.Log("mask ui set false");
                    m_gui.SetActive(false);
                    m_update = false;
                    m_alpha.x = 0;
                    m_alpha.y = -1;
                }
            }
            else if (m_alpha.x < m_alpha.y || m_alpha.x == 1)
            {
                m_alpha.x += Time.deltaTime / m_speed;
                // Reaching or passing the target clamps to it before the callbacks run, so they
                // fire once, on the frame the fade-in completes; a fade-in onto an overlay already
                // opaque completes on its first frame.
                if (m_alpha.x >= m_alpha.y)
                {
                    m_alpha.x = m_alpha.y;
                    m_update = false;
                    m_alpha.y = -1;
                    eventCut();
                }
            }

            // Skipped on a frame that just hid the overlay; otherwise the sprite alpha follows
            // m_alpha.x.
            if (m_gui.activeSelf)
            {
                Color color = m_gui.GetComponent<UISprite>().color;
                color.a = m_alpha.x;
                m_gui.GetComponent<UISprite>().color = color;
            }
        }
    }
}
