/*
 * Groups three integer constants, spaced a thousand apart; no behavior.
 */
using UnityEngine;

public class GachaDef
{
	public const int NORMAL = 1000;
	public const int GOLD = 2000;
	public const int EVENT = 3000;
}
