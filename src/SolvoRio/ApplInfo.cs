// Stand-in for the maker's SolvoRio.RENLEDEX.ApplInfo library (not in the repository): the application key
// that the start sets and the screens look up in OtherPara.
namespace SolvoRio.RENLEDEX.ApplInfo
{
	public class GlobalParameter
	{
		public static string ApplID = "";
	}
}
