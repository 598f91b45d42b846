using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message centre: messages queue and are delivered in order in Update, each to every handle
/// registered at that moment.
/// </summary>
public class cmessage_center : MonoBehaviour
{
    public static cmessage_center _instance;

    List<IMessage> m_handles = new List<IMessage>();
    Queue<s_message> m_messages = new Queue<s_message>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void add_handle(IMessage handle)
    {
        m_handles.Add(handle);
    }

    public void remove_handle(IMessage handle)
    {
        m_handles.Remove(handle);
    }

    public void add_message(s_message message)
    {
        m_messages.Enqueue(message);
    }

    void Update()
    {
        // Only the messages queued before this frame go out now; those added while delivering wait
        // for the next Update. Each is dequeued before delivery, so a throwing handler cannot leave
        // it at the head of the queue.
        int count = m_messages.Count;
        for (int i = 0; i < count; i++)
        {
            s_message message = m_messages.Dequeue();
            // A copy: handlers add and remove handles while they run.
            foreach (IMessage handle in new List<IMessage>(m_handles))
            {
                handle.message(message);
            }
        }
    }
}
