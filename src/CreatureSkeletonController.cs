/*
 * Swaps a creature's skeleton look by index. Each state pairs an optional mesh filter, renderer
 * and collider with parallel lists of meshes and materials, and SetSkeleton picks the entry at the
 * same index from both lists for every state. Null components are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CreatureSkeletonController
{
	[Serializable]
	private class CreatureSkeletonState
	{
		[SerializeField]
		public MeshFilter MeshFilter;

		[SerializeField]
		public MeshRenderer MeshRenderer;

		[SerializeField]
		public MeshCollider MeshCollider;

		[SerializeField]
		public List<Material> MaterialSkeleton;

		[SerializeField]
		public List<Mesh> MeshSkeleton;
	}

	[SerializeField]
	private List<CreatureSkeletonController.CreatureSkeletonState> CreatureSkeletonStates = new List<CreatureSkeletonController.CreatureSkeletonState>();

	public void SetSkeleton(int index)
	{
		foreach (CreatureSkeletonController.CreatureSkeletonState creatureSkeletonState in this.CreatureSkeletonStates)
		{
			// A state is changed only if both lists reach the index. For example, index 2 with
			// three meshes but two materials leaves that state unchanged.
			if (creatureSkeletonState.MaterialSkeleton.Count > index && creatureSkeletonState.MeshSkeleton.Count > index)
			{
				if (creatureSkeletonState.MeshFilter != null)
				{
					creatureSkeletonState.MeshFilter.mesh = creatureSkeletonState.MeshSkeleton[index];
				}
				if (creatureSkeletonState.MeshCollider != null)
				{
					// The collider gets the same mesh as the filter, so picking and rendering use
					// one shape.
					creatureSkeletonState.MeshCollider.sharedMesh = creatureSkeletonState.MeshSkeleton[index];
				}
				if (creatureSkeletonState.MeshRenderer != null)
				{
					creatureSkeletonState.MeshRenderer.sharedMaterial = creatureSkeletonState.MaterialSkeleton[index];
				}
			}
		}
	}
}
