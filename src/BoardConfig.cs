/*
 * Serializable level data: grid size, the count of boxes still off targets, row-major cell codes
 * in Board, a move string in Solve and per-cell object ids in Prefab.
 */
using UnityEngine;

[System.Serializable]
public class BoardConfig {
	public int Width;
	public int Height;
	public int Target;

	public int[] Board;
	public string Solve;
	public string[] Prefab;
	
	public BoardConfig() {
	}

	public BoardConfig(int width, int height) {
		this.Width = width;
		this.Height = height;
		this.Prefab = new string[width*height];
	}
}
