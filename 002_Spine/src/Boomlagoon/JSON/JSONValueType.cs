/*
 * The six kinds of value a JSON document can hold, with Null as its own kind.
 */
using System;

namespace Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}
}
