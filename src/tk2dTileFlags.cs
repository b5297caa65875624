/*
 * Flag bits for a tile that can be OR'd together; they sit in bits 24 to 26, so the lower 24 bits
 * stay clear.
 */
using UnityEngine;

[System.Flags]
public enum tk2dTileFlags {
	None = 0x00000000,
	FlipX = 0x01000000,
	FlipY = 0x02000000, 
	Rot90 = 0x04000000
}
