/// <summary>
/// What a saved file holds: a makeup or a pose.
/// </summary>
public enum eFileType {
	MAKEUP,
	POSE
}
