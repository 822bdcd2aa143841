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
			self.SetBool( i, target.GetBool( i ) );
		}
		else if( p.type == AnimatorControllerParameterType.Float )
		{
			self.SetFloat( i, target.GetFloat( i ) );
		}
		else if( p.type == AnimatorControllerParameterType.Int )
		{
			self.SetInteger( i, target.GetInteger( i ) );
		}
		else if( p.type == AnimatorControllerParameterType.Trigger )
		{
			if( target.GetBool( i ) )
			{
				self.SetTrigger( i );
			}
		}
	}
}
