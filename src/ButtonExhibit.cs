using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bottom row of category buttons: one button a category, named with its item type and labelled
/// with its name.
/// </summary>
public class ButtonExhibit : MonoBehaviour
{
    // Inactive button template with a child UILabel "Label".
    public GameObject m_button;
    public GameObject m_root;
    // Distance between two buttons along the row.
    public float m_offsetX = 150f;

    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        // Old buttons go first so reopening never stacks duplicates.
        sys._instance.remove_child(m_root);
        int i = 0;
        foreach (sBoothTypes types in boothType)
        {
            GameObject button = Instantiate(m_button);
            button.transform.parent = m_root.transform;
            button.transform.localPosition = new Vector3(m_offsetX * i, 0f, 0f);
            button.transform.localEulerAngles = Vector3.zero;
            button.transform.localScale = Vector3.one;
            button.name = types.iType.ToString();
            button.transform.Find("Label").GetComponent<UILabel>().text = types.sName;
            button.SetActive(true);
            i++;
        }
        gameObject.SetActive(true);
    }

    public void close_shop()
    {
        sys._instance.remove_child(m_root);
        gameObject.SetActive(false);
    }
}
