/// <summary>
/// Screen edge for a web view transition, with None at 0 meaning no edge.
/// </summary>
public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
