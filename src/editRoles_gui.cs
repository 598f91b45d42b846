using UnityEngine;

/// <summary>
/// Role editing page; only named as the type of TrainMainPage.m_editRoles.
/// </summary>
public class editRoles_gui : MonoBehaviour
{
}
