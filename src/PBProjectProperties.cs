/// <summary>
/// The app's name and maker, shown on the home screen, in the help text and in shared posts.
/// </summary>
public static class PBProjectProperties {
	public const string AppTitle = "Cardio Tracker";
	public const string CompanyName = "Vendor";
	public const string CompanyURL = "www.vendor.example";
}
