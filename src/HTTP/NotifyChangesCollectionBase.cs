/*
 * Declares a parameterless change-notification delegate and a three-stage request reading state.
 */
namespace HTTP
{
	public delegate void ContentsChangedDelegate();

	public enum RequestState
	{
		Waiting,
		Reading,
		Done
	}
}
