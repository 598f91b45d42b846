using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the scene's director scripts and holds the scene's characters. The scripts themselves are
/// engine scene content: this records and logs the one it starts.
/// </summary>
public class director : MonoBehaviour, IMessage
{
    public static director _instance;
    // Root of the scene's objects, searched by hide_object.
    public Transform m_sceneRoot;
    // Root of the objects a script leaves behind, emptied by remove_TempObject.
    public Transform m_tempRoot;
    // Its children are the characters ("girl01"), each with unit, face and Animator.
    public Transform m_unitRoot;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        cmessage_center._instance.add_handle(this);
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    public void play_director(string name)
    {
        Debug.Log("play_director " + name);
    }

    /// <summary>
    /// The character of that name under the character root; null when there is none.
    /// </summary>
    public GameObject get_unit(string name)
    {
        Transform t = m_unitRoot.Find(name);
        return t != null ? t.gameObject : null;
    }

    public void remove_TempObject()
    {
        // Copied first: the children are destroyed while the list is walked.
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in m_tempRoot)
        {
            children.Add(child.gameObject);
        }
        foreach (GameObject child in children)
        {
            Destroy(child);
        }
    }

    public void girl01PlayStandby()
    {
        get_unit("girl01").GetComponent<Animator>().Play("standby");
    }

    public void stopMusic()
    {
        sys._instance.stop_mus();
    }

    /// <summary>
    /// Deactivates the first object of that name anywhere under the scene root; nothing when none.
    /// </summary>
    public void hide_object(string name)
    {
        Transform t = find_child(m_sceneRoot, name);
        if (t != null)
        {
            t.gameObject.SetActive(false);
        }
    }

    Transform find_child(Transform root, string name)
    {
        foreach (Transform child in root)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = find_child(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "play_director")
        {
            play_director(message.m_string[0].ToString() + "," + message.m_string[1].ToString());
        }
        else if (message.m_type == "Hide_Scene_Object")
        {
            hide_object(message.m_string[0].ToString());
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
