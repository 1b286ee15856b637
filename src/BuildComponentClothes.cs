/*
 * Clothes build component with no members of its own; all behaviour comes from BuildComponent.
 */
using UnityEngine;

public class BuildComponentClothes : BuildComponent
{    
    
}
