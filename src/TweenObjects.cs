/*
 * Defines serializable tween descriptors for position, scale, rotation and alpha. Each constructor
 * stamps its matching tweenType onto the base object. Each class holds a target tweenValue and a
 * startValue property wrapped around a private field. Position, scale and rotation use Vector3
 * values, and alpha uses a float. TransformAnimator fills in tweenValue, totalTime and ease, and
 * wraps each descriptor in a one-element array on a UnityTween component.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject {	
	public Vector3 tweenValue;
	Vector3 _startValue;
	
	public TweenPositionObject() : base() {//START initializer
	this.tweenType = TweenType.TweenPosition;
	}//END initializer
	
	public Vector3 startValue {
		get { return _startValue; }
		set { _startValue = value; }
	}
	
	
}

[System.Serializable]
public class TweenScaleObject : BaseTweenObject {	
	public Vector3 tweenValue;
	Vector3 _startValue;
	
	public TweenScaleObject() : base() {//START initializer
	this.tweenType = TweenType.TweenScale;
	}//END initializer
	
	public Vector3 startValue {
		get { return _startValue; }
		set { _startValue = value; }
	}
	
	
}

[System.Serializable]
public class TweenRotationObject : BaseTweenObject {	
	public Vector3 tweenValue;
	Vector3 _startValue;
	
	public TweenRotationObject() : base() {//START initializer
	this.tweenType = TweenType.TweenRotation;
	}//END initializer
	
	public Vector3 startValue {
		get { return _startValue; }
		set { _startValue = value; }
	}
	
	
}

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject {	
	public float tweenValue;
	float _startValue;
	
	public TweenAlphaObject() : base() {//START initializer
	this.tweenType = TweenType.TweenAlpha;
	}//END initializer
	
	public float startValue {
		get { return _startValue; }
		set { _startValue = value; }
	}
	
}
