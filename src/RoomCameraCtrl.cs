/*
 * A single-instance camera-picker panel. Opening it hides an optional caller and places a marker
 * that mirrors the main camera's position. Clicks pick the main camera or switch to the camera
 * named by the clicked object, using CameraManager coroutines. It registers with the message
 * center but handles no messages.
 */
using UnityEngine;

public class RoomCameraCtrl : MonoBehaviour, IMessage {

    public GameObject m_gui;
    public CameraManager camera;
	private GameObject m_callTarget;

	public static RoomCameraCtrl _instance;

	private Transform main_cam;

	public Transform mainCa_Pos;

	public	float value;


	void Awake()
	{
		// A duplicate removes only its own component and leaves the first instance in place.
		if(_instance != null){
			Destroy(this);
			return;
		}
		_instance = this;
	}

	void Start () {
		cmessage_center._instance.add_handle(this);

		// Setting the scale here overrides any value set in the inspector.
		value = 28;
		main_cam = camera.transform.Find ("main_cam");
	}
	void OnDestroy()
	{
		cmessage_center._instance.remove_handle(this);
	}

    void OnClick( GameObject obj )
    {
	    if (obj.name == "close") {
			TrainMainPage._instance.m_gui.SetActive(true);
			m_gui.SetActive(false);
        }else if(obj.name == "main_cam")
	    {
			StartCoroutine(camera.SelectMainCamera());
	    }else{
			// Any name other than close or main_cam is passed to SelectCamera as a camera name.
			TrainMainPage._instance.m_gui.SetActive(true);
			m_gui.SetActive(false);
			StartCoroutine(camera.SelectCamera(obj.name));
		}
    }

    public GameObject OpenGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_gui.SetActive(true);


		// The camera's x and z map onto the marker's x and y, scaled by -value. For example, x=2
		// and z=-1 give (-56, 28). main_cam is found in Start, so this needs Start to have run.
		float value1X = main_cam.localPosition.x * -value;
		float value1Y = main_cam.localPosition.z * -value;

		mainCa_Pos.localPosition = new Vector3(value1X,value1Y,0);

        return m_gui;
    }
    #region IMessage implementation
	void IMessage.message (s_message message)
	{
	}

	void IMessage.net_message (s_net_message message)
	{
		
	}
	#endregion
}
