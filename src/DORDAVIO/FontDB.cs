/*
 * Loads a bitmap-font layout from a text resource and stores a UV zone per character code. The
 * constructor reads texture size and space size from the first line, then one glyph per following
 * line, converting each pixel rectangle through UvUtils against that texture size. The measuring
 * methods sum glyph widths in UV units, so callers can size a mesh whose width-to-height ratio
 * matches the text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORDAVIO.Entity;
using UnityEngine;

namespace DORDAVIO
{
	namespace Utils
	{
		public class FontDB
		{
			/// <summary>
			/// Keyed by character code; a character listed on two lines keeps the zone from the
			/// last one.
			/// </summary>
			Dictionary<int, UVZone> uvDB = new Dictionary<int, UVZone>();
			
			Vector2 texSize = Vector2.one;
			
			/// <summary>
			/// x is the configured space width; y is the pixel height given to every glyph and also
			/// the width a space adds when measuring.
			/// </summary>
			Vector2 spaceSize = new Vector2(15, 64);
			
			public FontDB(string cfgName)
			{
				TextAsset textAsset = Resources.Load(cfgName, typeof(TextAsset)) as TextAsset;
				StringReader reader = textAsset == null ? null : new StringReader(textAsset.text);
				if (reader == null)
				{
					Debug.Log("ERR: File cau hinh vi tri UV font khong ton tai");
				}
				else
				{
				    string line;
				
				    if ((line = reader.ReadLine()) != null)
				    {
						string[] par = line.Split(',').Select(str => str.Trim()).ToArray();
						
						// The first line must hold texture width, texture height, space width and
						// space height, comma-separated; with fewer fields the constructor returns
						// with no glyphs loaded, and int.Parse throws on a non-integer field.
						if (par.Length >= 4)
						{
							texSize = new Vector2(int.Parse(par[0]), int.Parse(par[1]));
							spaceSize = new Vector2(int.Parse(par[2]), int.Parse(par[3]));
						}
						else
						{
							Debug.Log("ERR: Dong du lieu tham so dau tien chua du tham so, it nhat 4 tham so");
							return;
						}
				    }
					
					while ((line = reader.ReadLine()) != null)
				    {
						// Glyph lines are space-separated as character, x, y and pixel width; only
						// the first character of the first field is used and extra fields are
						// ignored.
						string[] par = line.Split(' ').Select(str => str.Trim()).ToArray();
						
						if (par.Length < 4)
						{
							Debug.Log("ERR: Dong du lieu cau hinh chua du tham so, it nhat 4 tham so");
						}
						else
						{					
							char charKey = par[0][0];
							Vector2 imgPos = new Vector2(int.Parse(par[1]), int.Parse(par[2]));
							int width = int.Parse(par[3]);
							
							ImageZone znChar = new ImageZone(imgPos, width, (int)spaceSize.y);
							
							UVZone uvZone = UvUtils.Instance.getUvZone(znChar, texSize);
							
							uvDB[charKey] = uvZone;					
						}
				    }
				}		
			}
			
			/// <summary>
			/// Both setters only affect later measuring; zones already stored keep the texture size
			/// read at construction.
			/// </summary>
			public Vector2 TextureSize
			{
				set
				{
					texSize = value;
				}
			}
			
			public Vector2 SpaceSize
			{
				set
				{
					spaceSize = value;
				}
			}
			
			public UVZone GetCharUvZone(int charCode)
			{
				if (uvDB.ContainsKey(charCode))
				{
					return uvDB[charCode];
				}
				
				return null;
			}
			
			public UVZone GetCharUvZone(char charCode)
			{
				return GetCharUvZone((int) charCode);
			}
			
			public float GetStringLengthUv(string text)
			{
				float rs = 0;
				
				int strLength = text.Length;
				
				for (int i = 0; i < strLength; ++i)
				{
					int key = text[i];
					
					if (key == ' ')
					{
						// A space adds the glyph height in UV, for example 64/512 = 0.125; a
						// character with no zone adds nothing.
						rs += spaceSize.y/texSize.y;
					}
					else
					{
						UVZone uvZone = GetCharUvZone(key);
						
						if (uvZone != null)
						{
							rs += uvZone.width;
						}
					}
				}
				
				return rs;
			}
			
			public float GetCharUvHeight()
			{
				return spaceSize.y/texSize.y;
			}
			
			/// <summary>
			/// Width over height: a length of 0.5 with a height of 0.125 gives 4, the aspect ratio
			/// StringUV scales its object by.
			/// </summary>
			public float GetStringRatioUv(string text)
			{
				return (GetStringLengthUv(text)/GetCharUvHeight());
			}
		}
	}
}
