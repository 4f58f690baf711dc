// Stand-in for the Windows Media Player ActiveX control (AxWMPLib/WMPLib, a media player host that
// can't be had here): a plain Control that keeps the URL and the play state and raises
// PlayStateChange when the state changes; it plays no sound.
using System;
using System.Windows.Forms;

namespace WMPLib
{
	public enum WMPPlayState
	{
		wmppsStopped = 1,
		wmppsPlaying = 3
	}

	public interface IWMPControls
	{
		void play();
		void stop();
	}
}

namespace AxWMPLib
{
	using WMPLib;

	public class _WMPOCXEvents_PlayStateChangeEvent
	{
		/// <summary>The new state, a WMPPlayState value.</summary>
		public int newState;

		public _WMPOCXEvents_PlayStateChangeEvent(int newState)
		{
			this.newState = newState;
		}
	}

	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

	public class AxWindowsMediaPlayer : Control
	{
		class PlayerControls : IWMPControls
		{
			AxWindowsMediaPlayer player;

			public PlayerControls(AxWindowsMediaPlayer player)
			{
				this.player = player;
			}

			/// <summary>Plays URL; nothing happens without one.</summary>
			public void play()
			{
				if (player.URL != null && player.URL.Length > 0)
					player.SetState(WMPPlayState.wmppsPlaying);
			}

			public void stop()
			{
				player.SetState(WMPPlayState.wmppsStopped);
			}
		}

		string url;
		WMPPlayState state = WMPPlayState.wmppsStopped;

		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

		public AxWindowsMediaPlayer()
		{
			Ctlcontrols = new PlayerControls(this);
		}

		public IWMPControls Ctlcontrols { get; private set; }

		public WMPPlayState playState
		{
			get { return state; }
		}

		/// <summary>A new URL stops what is playing.</summary>
		public string URL
		{
			get { return url; }
			set
			{
				Ctlcontrols.stop();
				url = value;
			}
		}

		void SetState(WMPPlayState newState)
		{
			if (state == newState)
				return;
			state = newState;
			if (PlayStateChange != null)
				PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
		}
	}
}
