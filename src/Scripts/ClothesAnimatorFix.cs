/*
 * Keeps a clothing Animator in step with the character's Animator, taken from a parent
 * CharacterAnimation, by copying every parameter each frame.
 */
using UnityEngine;

public class ClothesAnimatorFix : MonoBehaviour
{
	Animator target;
	Animator self;

	void Start()
	{
		target = GetComponentInParent< CharacterAnimation >().anim;
		self = GetComponent< Animator >();
	}

	void Update()
	{
		// Walks the target's parameters and sets the same names on this animator, so both
		// controllers need matching parameter names.
		for( int i = 0; i < target.parameterCount; i++ )
		{
			AutoSetParam( i );
		}
	}

	void AutoSetParam( int i )
	{
		var p = target.GetParameter( i );

		if( p.type == AnimatorControllerParameterType.Bool )
		{
			self.SetBool( p.name, target.GetBool( p.name ) );
		}
		else if( p.type == AnimatorControllerParameterType.Float )
		{
			self.SetFloat( p.name, target.GetFloat( p.name ) );
		}
		else if( p.type == AnimatorControllerParameterType.Int )
		{
			self.SetInteger( p.name, target.GetInteger( p.name ) );
		}
		else if( p.type == AnimatorControllerParameterType.Trigger )
		{
			// GetBool on a trigger reports whether it is set and not yet consumed; only then is it
			// raised here too.
			if( target.GetBool( p.name ) )
			{
				self.SetTrigger( p.name );
			}
		}
	}
}
