/*
 * Builds level data files from text when Active is set: the next Update converts one line given in
 * LevelData as Level, or, with Level 0, every line of the LevelData resource numbered from 1, then
 * clears Active. Each line is width, height, width×height cell codes and a solution. generateLevel
 * turns each line into a BoardConfig, serializes it to persistentDataPath under an encoded name,
 * and writes a character preview of the grid beside it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using DORDAVIO.Utils;

public class LevelGenerator : MonoBehaviour {
	public bool Active = false;
	public int Level = 0;
	public string LevelData = null;
	public string Error = null;

	void Update()
	{
		if (Active)
		{
			if (Level == 0)
			{
				generateFromFile();
			}
			else
			{
				generateLevel(Level, LevelData);
			}

			Active = false;
		}
	}

	void generateFromFile()
	{
		Debug.Log("File saved : " + Application.persistentDataPath);

		TextAsset textAsset = Resources.Load("LevelData", typeof (TextAsset)) as TextAsset;

		if(textAsset == null)
		{
			Debug.Log("Ko doc dc file data.txt hoac file khong ton tai");
		} else {
			StringReader sr = new StringReader(textAsset.text);
			int idx = 1;
			string line = null;

			// idx follows the line number, so a blank line uses up an index and fails the length
			// check.
			while((line = sr.ReadLine()) != null){
				generateLevel(idx, line);
				idx++;
			}
		}
	}

	void generateLevel(int idx, string data)
	{
		data = data.Trim();
		string[] datain = data.Split(',').Select(str => str.Trim()).ToArray();
		if(datain.Length < 2)
		{
			Debug.Log("Error: Loi du lieu dong thu --> " + idx);
			idx ++;
			return;
		}

		int width = -1;
		int height = -1;
		
		try{
			width = int.Parse(datain[0]);
			height = int.Parse(datain[1]);
			
			// Width 2, height 1 needs 5 fields: two sizes, two cells and the solution.
			if(datain.Length != width *height +3)
			{
				Debug.Log("Error: Kich thuoc du lieu khong khop voi chieu dai, rong tai dong thu --> " + idx);
				idx ++;
				return;
			}
			
			BoardConfig config = new BoardConfig(width, height);
			// The solution is read before uppercasing, so its case is kept.
			config.Solve = datain[width *height +2];

			// Cell codes are matched after uppercasing, so "n1" counts as N1.
			datain = data.ToUpper().Split(',').Select(str => str.Trim()).ToArray();

			int[] board = new int[width *height];
			// Counts only H1 cells, so boxes already on targets are not counted.
			int target = 0;
			
			// The preview uses # wall, @ player, $ box, . target, * box on target, + player on
			// target, and a space for empty cells.
			StreamWriter testFile = File.CreateText(Application.persistentDataPath + "/screen." + idx);
			int testIdx = 0;
			string testLine = string.Empty;
			
			for(int i = 2; i < width *height +2; i++)
			{
				testIdx ++;

				if(datain[i] == "T")
				{
					board[i-2] = (int)ECellType.Wall;
					testLine += "#";
				} else if(datain[i] == "K"){
					board[i-2] = (int)ECellType.Null;
					testLine += " ";
				} else if(datain[i] == "S"){
					board[i-2] = (int)ECellType.Floor;
					testLine += " ";
				} else if(datain[i] == "N1"){
					board[i-2] = (int)ECellType.Player;
					testLine += "@";
				} else if(datain[i] == "H1"){
					board[i-2] = (int)ECellType.Box;
					testLine += "$";
					target ++;
				} else if(datain[i] == "D"){
					board[i-2] = (int)ECellType.Target;
					testLine += ".";
				} else if(datain[i] == "H2"){
					board[i-2] = (int)ECellType.BoxInTarget;
					testLine += "*";
				} else if(datain[i] == "N2"){
					board[i-2] = (int)ECellType.PlayerInTarget;
					testLine += "+";
				} else
				{
					// Unknown codes become Null and add no preview character.
					board[i-2] = (int)ECellType.Null;
				}
				
				// new line
				if(testIdx >= width)
				{
					// Written after each full row of width cells.
					testFile.WriteLine(testLine);
					testIdx = 0;
					testLine = string.Empty;
				}
			}

			config.Board = board;
			config.Target = target;
			
			// The level number is encoded into the file name.
			string saveFileName = Application.persistentDataPath + "/" + Md5Encoder.Instance.Encode(string.Empty + idx) + ".bytes";
			
			BinaryFormatter bfs = new BinaryFormatter();
			FileStream fs = File.OpenWrite(saveFileName);  
			bfs.Serialize(fs, config);
			fs.Close();
			
			testFile.Close();
			
		} catch(Exception ex) 
		{
			// Bad numbers or file errors are logged with the line index.
			Debug.Log("Error: Xuat hien exception (" + ex + ") o dong thu --> " + idx);
		}
	}
}
