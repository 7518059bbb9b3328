/*
 * Declares bubble part and skin enumerations; Total follows the three parts.
 */
using UnityEngine;

[System.Serializable]
public enum Bubble {

	Top,
	Bottom,
	Text,
	Total
	
}

[System.Serializable]
public enum BubbleSkin {

	White,
	Black,
	Gradient1,
	Gradient2,
	Gradient3,
	Chocolate
	
}
