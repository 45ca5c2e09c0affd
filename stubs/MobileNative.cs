// Stand-in for the native share plug-in (MobileNative): prints the message where the device's share
// sheet would open.
public static class MobileNative
{
	public static void ShareMessage (string message) => System.Console.WriteLine ("[share] " + message);
}
