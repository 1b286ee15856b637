/*
 * Consumer build component with an empty constructor, so all behaviour comes from BuildComponent.
 */
using UnityEngine;

public class BuildComponentConsumer : BuildComponent
{
    public BuildComponentConsumer()
    {

    }
}
