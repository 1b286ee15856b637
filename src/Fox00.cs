/*
 * Fox kind of Animal, with no behavior of its own.
 */
using UnityEngine;

public class Fox00 : Animal
{
	public Fox00()
	{
	}
}
