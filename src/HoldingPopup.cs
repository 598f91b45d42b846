/// <summary>
/// The panels of the collection hub (HoldingPageManager).
/// </summary>
public enum HoldingPopup {
	select,
	memories,
	album,
	showroom,
	gift
}
