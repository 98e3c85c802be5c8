// Stand-in for the Android device bridge (AndroidUtilities): the phone number and the Android ID come from host
// settings, the DEVICE_PHONE_NUMBER and DEVICE_ID environment variables, with fixed fallbacks.
using System;

public static class AndroidUtilities
{
	public static string getPhoneNumber(bool debug)
	{
		return setting("DEVICE_PHONE_NUMBER", "01000000000");
	}

	public static string getAndroidID(bool debug)
	{
		return setting("DEVICE_ID", "0000000000000001");
	}

	static string setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}
}
