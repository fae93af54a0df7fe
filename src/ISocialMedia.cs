/// <summary>
/// Holds a static initialized event, which RaiseInitialized fires only if something has subscribed.
/// </summary>
public class ISocialMedia {
	public delegate void InitializedHandler();
	public static event InitializedHandler OnInitializedEvt;

	public static void RaiseInitialized() {
		if (OnInitializedEvt != null) {
			OnInitializedEvt();
		}
	}
}
