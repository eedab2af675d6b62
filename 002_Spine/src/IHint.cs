/*
 * Contract for a hint with validity, channel and ShowSec values that builds its own panel and
 * reports when it closes.
 */
using System;

public interface IHint
{
	bool IsValid { get; }

	int Channel { get; }

	int ShowSec { get; }

	bool Equals(IHint target);

	UIBaseHintControl CreateHintPanel(Action<IHint> onClose);
}
