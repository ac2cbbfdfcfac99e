/*
 * Names three horizontal alignments: Left, Center and Right.
 */
namespace DORDAVIO
{
	namespace Draw
	{
		public enum Alignment
		{
			Left,
			Center,
			Right
		}
	}
}
