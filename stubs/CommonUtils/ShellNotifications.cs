// Stand-in for the Windows shell change notifications (SHChangeNotifyRegister, part of the maker's
// CommonUtils library; there is no Windows shell here): it registers nothing, so no notification
// ever arrives and no window message is taken for one.
using System;
using System.Collections;

namespace Sony.MediaSoftware.CommonUtils
{
	/// <summary>One shell notification: what happened (Notification) to which path (Item1).</summary>
	public struct NotifyInfos
	{
		public NotifyInfos(ShellNotifications.SHCNE notification, string item1) : this()
		{
			Notification = notification;
			Item1 = item1;
		}

		public ShellNotifications.SHCNE Notification { get; private set; }
		public string Item1 { get; private set; }
	}

	public class ShellNotifications
	{
		public enum SHCNE
		{
			SHCNE_MEDIAINSERTED = 0x20,
			SHCNE_MEDIAREMOVED = 0x40,
			SHCNE_DRIVEREMOVED = 0x80,
			SHCNE_DRIVEADD = 0x100
		}

		/// <summary>The notifications taken from window messages, oldest first (NotifyInfos).</summary>
		public ArrayList NotificationsReceived = new ArrayList();

		/// <summary>
		/// Would ask the shell to post the given events for every drive to hWnd as WM_USER+1; there
		/// is no shell to ask, so nothing is registered and the answer is false.
		/// </summary>
		public bool RegisterChangeNotify(IntPtr hWnd, SHCNE events)
		{
			return false;
		}

		/// <summary>Nothing was registered, so there is nothing to end: false.</summary>
		public bool UnregisterChangeNotify()
		{
			return false;
		}

		/// <summary>
		/// Would read a notification from a WM_USER+1 message into NotificationsReceived and answer
		/// true; with nothing registered no message carries one, so the answer is false.
		/// </summary>
		public bool NotificationReceipt(IntPtr wParam, IntPtr lParam)
		{
			return false;
		}
	}
}
