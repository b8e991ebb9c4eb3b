// A stand-in for an Android device: the few Java classes that the partner promotion check reaches through
// AndroidJavaObject, named as in Java. The host or a test installs the apps, with the URI schemes their activities handle.
using System.Collections.Generic;
using System.Linq;

namespace com.unity3d.player {
	public class UnityPlayer {
		public static android.app.Activity currentActivity = new android.app.Activity();
	}
}

namespace android.app {
	public class Activity {
		public android.content.pm.PackageManager getPackageManager() => new android.content.pm.PackageManager();
	}
}

namespace android.content.pm {
	public class ApplicationInfo {
		public string packageName;
		public string[] schemes = new string[0];
	}

	public class PackageManager {
		public const int GET_META_DATA = 0x80;
		public const int MATCH_DEFAULT_ONLY = 0x10000;

		/// The apps installed on the device.
		public static readonly List<ApplicationInfo> installed = new List<ApplicationInfo>();

		public java.util.ArrayList getInstalledApplications(int flags) => new java.util.ArrayList(installed);

		/// The apps with an activity that handles the scheme of the intent's data.
		public java.util.ArrayList queryIntentActivities(Intent intent, int flags) =>
			new java.util.ArrayList(installed.Where(app => app.schemes.Contains(intent.data?.scheme)));
	}
}

namespace android.content {
	public class Intent {
		public const string ACTION_VIEW = "android.intent.action.VIEW";
		public const int FLAG_ACTIVITY_NEW_TASK = 0x10000000;
		internal string action;
		internal int flags;
		internal net.Uri data;

		public Intent(string action) {
			this.action = action;
		}

		public Intent setFlags(int flags) {
			this.flags = flags;
			return this;
		}

		public Intent setData(net.Uri data) {
			this.data = data;
			return this;
		}
	}
}

namespace android.net {
	public class Uri {
		internal string scheme;

		/// The scheme is what comes before the first colon.
		public static Uri parse(string uriString) => new Uri { scheme = uriString.Split(':')[0] };
	}
}

namespace java.util {
	public class ArrayList {
		readonly List<object> items;

		public ArrayList(IEnumerable<object> items) {
			this.items = items.ToList();
		}

		public int size() => items.Count;
		public object get(int index) => items[index];
	}
}
