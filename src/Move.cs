/*
 * One player step, with a one-character code: lowercase u, r, d or l for a plain step and
 * uppercase for a step that pushes a box. The char constructor and ToChar convert in both
 * directions.
 */
using UnityEngine;

public class Move {
	public EDirection Direction;
	public bool Pushed;

	public Move(EDirection direction) {
		this.Direction = direction;
	}

	public Move(EDirection direction, bool pushed) {
		this.Direction = direction;
		this.Pushed = pushed;
	}

	/// <summary>
	/// An unrecognised character leaves Direction at the enum's default value and Pushed false.
	/// </summary>
	public Move(char code) {
		switch (code) {
		case 'u':
			this.Direction = EDirection.Up;
			break;
		case 'U':
			this.Direction = EDirection.Up;
			this.Pushed = true;
			break;
		case 'r':
			this.Direction = EDirection.Right;
			break;
		case 'R':
			this.Direction = EDirection.Right;
			this.Pushed = true;
			break;
		case 'd':
			this.Direction = EDirection.Down;
			break;
		case 'D':
			this.Direction = EDirection.Down;
			this.Pushed = true;
			break;
		case 'l':
			this.Direction = EDirection.Left;
			break;
		case 'L':
			this.Direction = EDirection.Left;
			this.Pushed = true;
			break;
		}
	}

	public char ToChar() {
		switch (this.Direction) {
		case EDirection.Up:
			return (this.Pushed ? 'U' : 'u');
		case EDirection.Right:
			return (this.Pushed ? 'R' : 'r');
		case EDirection.Down:
			return (this.Pushed ? 'D' : 'd');
		case EDirection.Left:
			return (this.Pushed ? 'L' : 'l');
		default:
			// This is reached only for a Direction outside the four handled values.
			return '*';
		}
	}
}
