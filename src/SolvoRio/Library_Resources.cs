// Stand-in for the maker's SolvoRio.Library_Resources library (not in the repository): the screens only name
// its namespace in using directives, so it holds no members.
namespace SolvoRio.Library_Resources
{
	internal class LibraryResources
	{
	}
}
