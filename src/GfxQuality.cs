/// <summary>
/// Graphics quality stored under the "gfxSetting" pref.
/// </summary>
public enum GfxQuality {
	low,
	high
}
