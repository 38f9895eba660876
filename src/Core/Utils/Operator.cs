/*
 * Lists the comparison kinds: equality, greater-than and less-than.
 */
using UnityEngine;

namespace Core.Utils
{
	public enum Operator
	{
        EQUAL,
        GREATER, // G
		LESSTHAN // L
	}
}
