/*
 * Contract for objects that receive a bonus game event along with the GameObject that sent it.
 */
using UnityEngine;

public interface IBonusGameEventListener
{
	void OnHandleBonusGameEvent(GameObject sender, BonusGameEvent ev);
}
