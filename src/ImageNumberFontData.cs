/*
 * Turns a string into a list of sprites. Each character is looked up in three character strings:
 * numberSpriteString, dotSpriteString and dollarSpriteString. The character's index in the
 * matching string picks the sprite at the same index in the matching sprite list. The dot set is
 * checked first, then the dollar set, then the digits. A character found in none of them is
 * skipped, so the result can be shorter than the input.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageNumberFontData : MonoBehaviour
{
		public ImageNumberFontChar[] temp;
		public bool refreshSpriteArray = true;
	
		public List<Sprite> numberSpriteArray;
		public string numberSpriteString = "0123456789";
		public Vector2 numberSpriteWidthAndHeight;
	
		public List<Sprite> dotSpriteArray;
		public string dotSpriteString = ".";
		public Vector2 dotSpriteWidthAndHeight;
	
		public List<Sprite> dollarSpriteArray;
		public string dollarSpriteString = "$";
		public Vector2 dollarSpriteWidthAndHeight;
	
		private void Start ()
		{
		}

		[ContextMenu ("SortNumberSprite")]
		public void SortNumberSprite ()
		{
				// Sorts by name with culture-aware comparison, not numeric comparison, so "n10"
				// sorts before "n2".
				numberSpriteArray.Sort (delegate(Sprite a, Sprite b) {
						return string.Compare (a.name, b.name);
				});
		}
	
		/// <summary>
		/// Returns null instead of throwing when the index is outside the list, such as the -1 that
		/// IndexOf returns on a miss.
		/// </summary>
		public Sprite GetSourceSprite (List<Sprite> sprites, int targetCharIndex)
		{
				if (targetCharIndex >= 0 && targetCharIndex < sprites.Count) {
						return sprites [targetCharIndex];
				}
				return null;
		}
	
		public List<Sprite> GetSourceSprite (string targetStr)
		{
				List<Sprite> result = new List<Sprite> ();
				for (int i = 0; i < targetStr.Length; i++) {
						int arrayIndex = -1;
						arrayIndex = -1;
						arrayIndex = dotSpriteString.IndexOf (targetStr [i]);
						if (arrayIndex != -1) {
								// Each sprite list needs at least as many entries as its character
								// string has characters, or this indexing throws.
								result.Add (dotSpriteArray [arrayIndex]);
								continue;
						}
						arrayIndex = -1;
						arrayIndex = dollarSpriteString.IndexOf (targetStr [i]);
						if (arrayIndex != -1) {
								result.Add (dollarSpriteArray [arrayIndex]);
								continue;
						}
						arrayIndex = -1;
						arrayIndex = numberSpriteString.IndexOf (targetStr [i]);
						if (arrayIndex != -1) {
								result.Add (numberSpriteArray [arrayIndex]);
								continue;
						}
				}
				return result;
		}
}
