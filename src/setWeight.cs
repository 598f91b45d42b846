/*
 * Declares setWeight as a MonoBehaviour with no members.
 */
using UnityEngine;

public class setWeight : MonoBehaviour
{
}
