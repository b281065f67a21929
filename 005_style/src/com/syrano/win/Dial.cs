using System.Windows.Forms;

namespace com.syrano.win {
	/// <summary>
	/// Chooses how a dial behaves: Volume or Jog.
	/// </summary>
	public enum DialStyle {
		Volume,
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
