/*
 * Fly kind of Animal, with no behavior of its own.
 */
using UnityEngine;

public class Fly00 : Animal
{
	public Fly00()
	{
	}
}
