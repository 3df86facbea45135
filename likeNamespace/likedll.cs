using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace likeNamespace
{
	/// <summary>
	/// Pattern matching with Visual Basic's Like operator.
	/// </summary>
	public class likedll
	{
		/// <summary>
		/// True when text matches pattern: ? one character, * any run of characters, # one digit,
		/// [list] and [!list] one character in or out of the list; case-sensitive.
		/// </summary>
		public bool isLike(string text, string pattern)
		{
			return LikeOperator.LikeString(text, pattern, CompareMethod.Binary);
		}
	}
}
