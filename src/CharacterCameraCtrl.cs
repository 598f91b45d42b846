/*
 * Moves a character camera rig between fixed poses, with a single static instance kept from the
 * first Awake. SetCameraPos must run before ReSetCameraPos, or the restore returns the rig to the
 * zero vector. MoveCamForMakeup subtracts the same offset that resetCam adds, so the two calls are
 * meant to be used in pairs.
 */
using UnityEngine;

public class CharacterCameraCtrl : MonoBehaviour
{
    public static CharacterCameraCtrl _instance = null;
    public Camera m_PhotoCamera;
    public GameObject m_cam;

    /// <summary>
    /// 小摄像头初始的位置
    /// </summary>
    private Vector3 ResetPos;
    /// <summary>
    /// 小三角的角度
    /// </summary>
    public Vector3 m_angle = new Vector3();

    /// <summary>
    /// Only the first instance to wake is stored; later instances keep running but never replace
    /// _instance.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
            _instance = null;
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// 记录摄像头初始状态
    /// </summary>
    public void SetCameraPos()
    {
        ResetPos = transform.localPosition;
    }

    /// <summary>
    /// 重置摄像头位置
    /// </summary>
    public void ReSetCameraPos()
    {
        transform.localPosition = ResetPos;
    }


    public void resetCam()
    {
        // Adds back the offset that MoveCamForMakeup subtracts. Calling either one twice in a row
        // moves the camera by double the offset.
        m_cam.transform.localPosition += new Vector3(0.055f, -0.06f, 0.504f);
        m_cam.transform.eulerAngles = new Vector3(17.02219f, -175.5533f, 0);
    }

    //在塔罗中改变摄像机位置 静态摄影
    public void moveCamForTarot()
    {
        transform.localPosition = new Vector3(0, 1.462f, 0.001f);
        // Also sets m_angle to zero, so the stored triangle angle matches the reset rotation.
        transform.eulerAngles = m_angle = new Vector3(0, 0, 0);
        m_cam.transform.localPosition = new Vector3(0f, 0f, 1.15f);
        m_cam.transform.eulerAngles = new Vector3(21.86f, 180, 0);
    }

    //移动自拍摄像头
    public void MoveCamForMakeup()
    {
        // Camera position is relative, so each call shifts it by another offset, while the
        // rotation is set absolutely to the same angles resetCam uses.
        m_cam.transform.localPosition -= new Vector3(0.055f, -0.06f, 0.504f);
        m_cam.transform.eulerAngles = new Vector3(17.02219f, -175.5533f, 0);
    }
}
