/*
 * Exposes one settings instance, created when the class loads, through Default.
 */
namespace RCAddInMouseWheelCS.Properties
{
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = new Settings();
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
