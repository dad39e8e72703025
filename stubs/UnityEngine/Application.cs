// Stand-in for Unity's engine (UnityEngine.Application, Screen): platform, data folder, identifier and language of the running program.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
	}

	public enum SystemLanguage
	{
		English,
		Japanese,
		Korean,
		Unknown,
	}

	public static class Application
	{
		static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		/// <summary>Settable by the host and tests; the machine's own platform otherwise.</summary>
		public static RuntimePlatform platform { get; set; } = MachinePlatform();

		/// <summary>Settable by the host and tests; the folder is made when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static string identifier { get; set; } = "com.DefaultCompany.Game";

		/// <summary>From the current UI culture: Korean, Japanese, else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					default: return SystemLanguage.English;
				}
			}
		}

		static RuntimePlatform MachinePlatform()
		{
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
			if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
			return RuntimePlatform.LinuxPlayer;
		}
	}

	/// <summary>A landscape phone screen of fixed size; nothing is drawn on it.</summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
