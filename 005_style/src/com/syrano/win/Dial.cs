using System.Windows.Forms;

namespace com.syrano.win {
	/// <summary>
	/// Chooses how a dial behaves: Track (a 270-degree sweep with tick marks) or Jog (one full turn).
	/// </summary>
	public enum DialStyle {
		Track,
		Jog
	};
	/// <summary>
	/// Chooses whether tick marks are drawn: None or Normal.
	/// </summary>
	public enum TickStyle {
		None,
		Normal
	};


}
