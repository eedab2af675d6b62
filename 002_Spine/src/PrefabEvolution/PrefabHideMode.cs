/*
 * Two-member enumeration, Open and Closed, explicitly numbered 0 and 1.
 */
namespace PrefabEvolution
{
public enum PrefabHideMode
{
	Open = 0,
	Closed = 1,
}
}
