using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Engine-facing helpers: the UI view size, child removal, the UI animations (coroutines here),
/// sound and music, the prompt box and wearing items.
/// </summary>
public class sys : MonoBehaviour
{
    public static sys _instance;

    // The UI view in UI units: 720 high, as wide as the screen's aspect gives.
    public float m_phoneViewWid;
    public float m_phoneViewHegith;

    // The prompt box; its child "Label" carries a UILabel.
    public GameObject m_prompt;

    // Sounds play through m_sound, music through m_music; both are added in Awake.
    public AudioSource m_sound;
    public AudioSource m_music;

    // Raised by each prompt, so only the latest one hides the box.
    int m_prompt_serial;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        m_phoneViewHegith = 720;
        m_phoneViewWid = Screen.width * 720f / Screen.height;
        m_sound = gameObject.AddComponent<AudioSource>();
        m_music = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Detaches every child at once, so the parent counts none from now on, and destroys them.
    /// </summary>
    public void remove_child(GameObject obj)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in obj.transform)
        {
            children.Add(child);
        }
        foreach (Transform child in children)
        {
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Slides localPosition from its position minus offset back to its position.
    /// </summary>
    public void add_pos_anim(GameObject obj, float time, Vector3 offset, float delay)
    {
        Vector3 to = obj.transform.localPosition;
        Vector3 from = to - offset;
        obj.transform.localPosition = from;
        StartCoroutine(anim(time, delay, obj, delegate (float t)
        {
            obj.transform.localPosition = t >= 1 ? to : from + (to - from) * t;
        }));
    }

    /// <summary>
    /// Fades the UIWidget on obj from one alpha to another.
    /// </summary>
    public void add_alpha_anim(GameObject obj, float time, float from, float to, float delay)
    {
        UIWidget widget = obj.GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        widget.alpha = from;
        StartCoroutine(anim(time, delay, obj, delegate (float t)
        {
            widget.alpha = t >= 1 ? to : from + (to - from) * t;
        }));
    }

    /// <summary>
    /// Scales obj uniformly from one size to another.
    /// </summary>
    public void add_scale_anim(GameObject obj, float time, float from, float to, float delay)
    {
        obj.transform.localScale = Vector3.one * from;
        StartCoroutine(anim(time, delay, obj, delegate (float t)
        {
            obj.transform.localScale = Vector3.one * (t >= 1 ? to : from + (to - from) * t);
        }));
    }

    /// <summary>
    /// Turns obj's localEulerAngles from one rotation to another.
    /// </summary>
    public void add_rot_anim(GameObject obj, float time, Vector3 from, Vector3 to, float delay)
    {
        obj.transform.localEulerAngles = from;
        StartCoroutine(anim(time, delay, obj, delegate (float t)
        {
            obj.transform.localEulerAngles = t >= 1 ? to : from + (to - from) * t;
        }));
    }

    /// <summary>
    /// After delay, calls step each frame with the share of time gone by, ending with 1 (the exact
    /// final value); stops when obj is destroyed.
    /// </summary>
    IEnumerator anim(float time, float delay, GameObject obj, Action<float> step)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float gone = 0;
        while (gone < time)
        {
            if (obj == null)
            {
                yield break;
            }
            step(gone / time);
            yield return null;
            gone += Time.deltaTime;
        }
        if (obj != null)
        {
            step(1);
        }
    }

    public void play_sound(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip != null)
        {
            m_sound.PlayOneShot(clip);
        }
    }

    public void play_mus(string path, bool loop)
    {
        m_music.clip = Resources.Load<AudioClip>(path);
        m_music.loop = loop;
        m_music.Play();
    }

    public void stop_mus()
    {
        m_music.Stop();
    }

    /// <summary>
    /// Shows the prompt box with text for 2 s.
    /// </summary>
    public void prompt_dialog_box(string text)
    {
        m_prompt.transform.Find("Label").GetComponent<UILabel>().text = text;
        m_prompt.SetActive(true);
        m_prompt_serial++;
        int serial = m_prompt_serial;
        StartCoroutine(DelayFunc(2f, delegate ()
        {
            if (serial == m_prompt_serial)
            {
                m_prompt.SetActive(false);
            }
        }));
    }

    /// <summary>
    /// Wears hair, headwear, shoes and dresses through the shop, then tells every handle the item
    /// was used.
    /// </summary>
    public void use_item(s_t_item item)
    {
        if (item.type == eBoothType.hair || item.type == eBoothType.headwear ||
            item.type == eBoothType.shoes || item.type == eBoothType.decoration)
        {
            ShopManager._instance.PayItem(item);
        }
        s_message message = new s_message();
        message.m_type = "use_item";
        message.m_object.Add(item);
        cmessage_center._instance.add_message(message);
    }

    public IEnumerator DelayFunc(float time, UnityAction function)
    {
        yield return new WaitForSeconds(time);
        function?.Invoke();
    }
}
