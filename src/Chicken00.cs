/*
 * Chicken kind of Animal, with no behavior of its own.
 */
using UnityEngine;

public class Chicken00 : Animal
{
	public Chicken00()
	{
	}
}
