using UnityEngine;

namespace DORDAVIO
{
	namespace Draw
	{
		public enum ButtonStatus
		{
			Normal,
			Disable
		}

		/// <summary>
		/// A button drawn by ToggleUV: normalTexture for Normal and toggledTexture for Disable,
		/// drawn again when State changes.
		/// </summary>
		public class ButtonUV : ToggleUV
		{
			public ButtonStatus State
			{
				get { return Toggle ? ButtonStatus.Disable : ButtonStatus.Normal; }
				set { Toggle = (value == ButtonStatus.Disable); }
			}
		}
	}
}
