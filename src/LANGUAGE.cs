/*
 * Language choices; Korean is declared first, so it is the zero default.
 */
using UnityEngine;

public enum LANGUAGE
{
	Korean,
	English,
    Japanese,
}
