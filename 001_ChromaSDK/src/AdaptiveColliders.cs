/*
 * Each frame, reads the clip playing on layer 0 of the sibling Character's animator. When a pose
 * names that clip, it moves and scales the head and body collider transforms to that pose's values
 * and records the pose's index.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AdaptiveColliders : MonoBehaviour
{
	private Character _char;
	private AnimationClip _currentAnimation;
	public Collider2D headColl;
	public Collider2D bodyColl;
	[HideInInspector]
	public int currentPoseIndex = 0;
	
	public List<CharPose> poses = new List<CharPose>();
	
	void Start()
	{
		_char = GetComponent<Character>();
	}
	
	void Update()
	{
		// ExecuteInEditMode makes this run in the editor as well, so _char must already be set by
		// Start. Index [0] needs at least one clip playing on layer 0.
		AnimatorClipInfo info = _char.anim.GetCurrentAnimatorClipInfo(0)[0];
		_currentAnimation = info.clip;
		
		foreach (CharPose pose in poses)
		{
			if (pose.anim == _currentAnimation)
			{
				currentPoseIndex = poses.IndexOf(pose);
				
				headColl.transform.localPosition = pose.headPos;
				headColl.transform.localScale = pose.headScale;
				
				bodyColl.transform.localPosition = pose.bodyPos;
				bodyColl.transform.localScale = pose.bodyScale;
			}
		}
	}

	[System.Serializable]
	public struct CharPose
	{
		public AnimationClip anim;
		public Vector3 headPos;
		public Vector3 bodyPos;
		public Vector3 headScale;
		public Vector3 bodyScale;
	}
}
