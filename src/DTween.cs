/*
 * Runs one tween at a time on its GameObject. A start method such as Position, Scale, Alpha or
 * ColorTween stores the curve, the duration and the from/to values, applies the start value at
 * once and sets the tween active. Update then sends each frame to the Update method that matches
 * tweenType. That method samples GetCurveValue at elapsed/duration, interpolates, and advances the
 * timer by Time.deltaTime. When the timer reaches the duration it writes the exact target and
 * resets to TweenType.none. The from/to fields are shared between tween kinds, so starting any
 * tween replaces the one that is running.
 */
using UnityEngine;

/// <summary>
/// Easing shapes used by GetCurveValue; each one maps 0 to 0 and 1 to 1.
/// </summary>
public enum CurveType{linear,sin,cos,quad,smooth,smoother};
/// <summary>
/// Selects which Update method runs; none falls to the default case in Update, which switches the
/// tween off.
/// </summary>
public enum TweenType{none,position,positionx,localPositionX,positiony,localPositionY,localPosition,scale,alpha,rotate,rotatez,alphaAndScale,localPosXAndScale,localPosScaleAndFade,color};

[System.Serializable]
public class DTween : MonoBehaviour
{
	TweenType tweenType;
	bool tActive;
	CurveType curve;
	/// <summary>
	/// _timer counts the seconds since the start method ran; _endTime is the duration it is divided
	/// by to get the 0..1 fraction.
	/// </summary>
	float _timer;
	float _endTime;
	Vector3 _destV3;
	/// <summary>
	/// Start and end vectors for position, local position, scale, Euler rotation, the scale part of
	/// LocalPosXAndScale and the position part of LocalPosScaleAndFade.
	/// </summary>
	Vector3 _fromV3;
	/// <summary>
	/// Second vector pair, used only by LocalPosScaleAndFade for its scale.
	/// </summary>
	Vector3 _destV3_B;
	Vector3 _fromV3_B;
	/// <summary>
	/// Scalar pair for single-axis moves, alpha, Z rotation and the X part of LocalPosXAndScale.
	/// </summary>
	float _destF;
	float _fromF;
	/// <summary>
	/// Colour pair, used only by ColorTween.
	/// </summary>
	Color _destC;
	Color _fromC;

	/// <summary>
	/// Only sets defaults; tActive stays false until a start method runs.
	/// </summary>
	public DTween ()
	{
		this.tweenType = TweenType.none;
		this.curve = CurveType.linear;
	}

	public void Update ()
	{

		if (!tActive)
			return;

		switch (tweenType) {
		case TweenType.position:
			UpdatePosition ();
			break;

		case TweenType.positionx:
			UpdatePositionX ();
			break;

		case TweenType.localPositionX:
			UpdateLocalPositionX ();
			break;

		case TweenType.positiony:
			UpdatePositionY ();
			break;
		case TweenType.localPositionY:
			UpdateLocalPositionY ();
			break;
		case TweenType.localPosition:
			UpdateLocalPosition ();
			break;

		case TweenType.scale:
			UpdateScale ();
			break;

		case TweenType.alpha:
			UpdateAlpha ();
			break;

		case TweenType.rotate:
			UpdateRotation ();
			break;

		case TweenType.rotatez:
			UpdateRotationZ ();
			break;

		case TweenType.alphaAndScale:
			UpdateAlphaAndScale ();
			break;
		case TweenType.localPosXAndScale:
			UpdateLocalPosXAndScale ();
			break;
		case TweenType.localPosScaleAndFade:
			UpdateLocalPosScaleAndFade ();
			break;
		case TweenType.color:
			UpdateColor ();
			break;

		// Reached for TweenType.none, so an active flag with no tween kind is cleared.
		default:
			tActive = false;
			break;
		}
		
	}

	/// <summary>
	/// Turns the elapsed fraction t into an eased fraction; at t = 0.5, linear gives 0.5, quad
	/// 0.25, smooth and smoother 0.5, sin about 0.707 and cos about 0.293. Nothing is clamped here;
	/// the Lerp calls that use the result clamp it to 0..1.
	/// </summary>
	float GetCurveValue (float _timePerc)
	{
		float _res;

		switch (curve) {

		case CurveType.linear:
			_res = _timePerc;
			break;

		case CurveType.sin:
			// Quarter sine: a fast start and a slow finish.
			_res = Mathf.Sin (_timePerc * Mathf.PI * 0.5f);
			break;

		case CurveType.cos:
			// Mirror of sin: a slow start and a fast finish.
			_res = 1 - Mathf.Cos (_timePerc * Mathf.PI * 0.5f);
			break;

		case CurveType.quad:
			_res = _timePerc * _timePerc;
			break;

		case CurveType.smooth:
			// Smoothstep 3t²−2t³, with zero slope at both ends.
			_res = _timePerc * _timePerc * (3 - 2 * _timePerc);
			break;

		case CurveType.smoother:
			// Smootherstep 6t⁵−15t⁴+10t³; its first and second derivatives are zero at both ends.
			_res = _timePerc * _timePerc * _timePerc * (_timePerc * (6f * _timePerc - 15f) + 10);
			break;
		
		default:
			_res = _timePerc;
			break;
		}

		return _res;
	}

	/// <summary>
	/// Each start method follows this order: curve, kind, active flag, timer reset to 0, duration,
	/// endpoints. It then writes the start value so that value is in place before the first Update.
	/// </summary>
	public virtual void Position (Vector3 _from, Vector3 _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		this.tweenType = TweenType.position;

		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _to;
		_fromV3 = _from;

		transform.position = _from;
	}


	public virtual void LocalPosition (Vector3 _from, Vector3 _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.localPosition;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _to;
		_fromV3 = _from;

		transform.localPosition = _from;
	}

	public virtual void PositionX(float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.positionx;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;

		// Only X comes from the argument; Y and Z keep their current values.
		transform.position = new Vector3 (_from, transform.position.y, transform.position.z);
	}

	public virtual void LocalPositionX(float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.localPositionX;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		
		transform.localPosition = new Vector3 (_from, transform.localPosition.y, transform.localPosition.z);
	}
	
	
	public virtual void PositionY(float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.positiony;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		
		transform.position = new Vector3 (transform.position.x, _from, transform.position.z);
	}

	public virtual void LocalPositionY(float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.localPositionY;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		
		transform.localPosition = new Vector3 (transform.localPosition.x, _from, transform.localPosition.z);
	}

	/// <summary>
	/// The value is sampled before the timer advances, so the first frame writes t = 0. With a 0.5
	/// s duration and steady 0.1 s frames, the frames write t = 0, 0.2, 0.4, 0.6 and 0.8. After the
	/// fifth frame the timer equals 0.5 and the exact target is written. A duration of 0 or less
	/// ends on the first Update.
	/// </summary>
	public virtual void UpdatePosition ()
	{
		transform.position = Vector3.Lerp (_fromV3, _destV3, GetCurveValue (_timer / _endTime));
		_timer += Time.deltaTime;
		
		// Snapping to the target covers the gap left by frame sampling, because the last
		// interpolated frame is always short of t = 1.
		if (_timer >= _endTime) {
			transform.position = _destV3;
			tActive = false;
			tweenType = TweenType.none;
		}
	}
	
	public virtual void UpdateLocalPosition ()
	{
		transform.localPosition = Vector3.Lerp (_fromV3, _destV3, GetCurveValue (_timer / _endTime));
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			transform.localPosition = _destV3;
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	public virtual void UpdatePositionX() 
	{
		// Y and Z are read again each frame, so other changes made to them during the tween are
		// kept.
		float _val =  Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));
		transform.position = new Vector3 (_val, transform.position.y, transform.position.z); 
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_val = _destF;
			transform.position = new Vector3 (_val, transform.position.y, transform.position.z); 
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	public virtual void UpdateLocalPositionX() 
	{
		float _val =  Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));
		transform.localPosition = new Vector3 (_val, transform.localPosition.y, transform.localPosition.z); 
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_val = _destF;
			transform.localPosition = new Vector3 (_val, transform.localPosition.y, transform.localPosition.z); 
			tActive = false;
			tweenType = TweenType.none;
		}
	}
	
	public virtual void UpdatePositionY() 
	{
		float _val =  Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));
		transform.position = new Vector3 (transform.position.x, _val, transform.position.z); 
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_val = _destF;
			transform.position = new Vector3 (transform.position.x, _val, transform.position.z); 
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	public virtual void UpdateLocalPositionY() 
	{
		float _val =  Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));
		transform.localPosition = new Vector3 (transform.localPosition.x, _val, transform.localPosition.z); 
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_val = _destF;
			transform.localPosition = new Vector3 (transform.localPosition.x, _val, transform.localPosition.z); 
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	/// <summary>
	/// Works on localScale, so a parent's scale still multiplies the result.
	/// </summary>
	public virtual void Scale (Vector3 _from, Vector3 _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.scale;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _to;
		_fromV3 = _from;
		
		transform.localScale = _from;
	}
	
	public virtual void UpdateScale ()
	{
		transform.localScale = Vector3.Lerp (_fromV3, _destV3, GetCurveValue (_timer / _endTime));
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			transform.localScale = _destV3;
			tActive = false;
			tweenType = TweenType.none;
		}
	}



	/// <summary>
	/// Tweens local X and local scale together. The X pair goes in the scalar fields and the scale
	/// pair in the vector fields.
	/// </summary>
	public virtual void LocalPosXAndScale (float _fromX, float _toX, Vector3 _from, Vector3 _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		this.tweenType = TweenType.localPosXAndScale;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _to;
		_fromV3 = _from;
		_destF = _toX;
		_fromF = _fromX;
		transform.localScale = _from;
		transform.localPosition = new Vector3 (_fromX, transform.localPosition.y, transform.localPosition.z);
	}

	public virtual void UpdateLocalPosXAndScale ()
	{
		// One curve sample drives both properties, so they move in step.
		float _perc = GetCurveValue (_timer / _endTime);

		transform.localScale = Vector3.Lerp (_fromV3, _destV3, _perc);
		float _posX = Mathf.Lerp(_fromF, _destF, _perc);
		transform.localPosition = new Vector3(_posX, transform.localPosition.y, transform.localPosition.z); 
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			transform.localScale = _destV3;
			_posX = _destF;
			transform.localPosition = new Vector3(_posX, transform.localPosition.y, transform.localPosition.z); 
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	/// <summary>
	/// Position uses the first vector pair, scale the second and alpha the scalar pair; all three
	/// share one curve sample per frame.
	/// </summary>
	public virtual void LocalPosScaleAndFade  (Vector3 _fromP, Vector3 _toP, Vector3 _fromS, Vector3 _toS, float _fromA, float _toA, float _time, CurveType _curve)
	{
		this.curve = _curve;
		this.tweenType = TweenType.localPosScaleAndFade;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _toP;
		_fromV3 = _fromP;
		_destV3_B = _toS;
		_fromV3_B = _fromS;
		_destF = _toA;
		_fromF = _fromA;
		transform.localScale = _fromS;
		transform.localPosition = _fromP;
		// Keeps the material's RGB and replaces only alpha. Reading renderer.material gives this
		// renderer its own material instance.
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _fromA);
	}

	public virtual void UpdateLocalPosScaleAndFade()
	{
		float _perc = GetCurveValue (_timer / _endTime);
		
		transform.localScale = Vector3.Lerp (_fromV3_B, _destV3_B, _perc);
		transform.localPosition = Vector3.Lerp (_fromV3, _destV3, _perc);
		float _fade = Mathf.Lerp(_fromF, _destF, _perc);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _fade);
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			transform.localScale = _destV3_B;
			transform.localPosition = _destV3;
			_fade = _destF;
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _fade);
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	/// <summary>
	/// Fades the material's alpha only; RGB is read back from the current colour on every write.
	/// </summary>
	public virtual void Alpha (float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.alpha;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _from);
	}

	public virtual void UpdateAlpha ()
	{
		float _result = Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _result);
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_result = _destF;
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _result);
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	/// <summary>
	/// Alpha and local scale share one curve sample per frame, using the scalar pair and the first
	/// vector pair.
	/// </summary>
	public virtual void AlphaAndScale (float _from, float _to, Vector3 _fromS, Vector3 _toS, float _time, CurveType _curve)
	{
		this.curve = _curve;
		this.tweenType = TweenType.alphaAndScale;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		_destV3 = _toS;
		_fromV3 = _fromS;
		transform.localScale = _fromS;
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _from);
	}
	
	public virtual void UpdateAlphaAndScale()
	{
		float _perc = GetCurveValue (_timer / _endTime);
		float _result =  Mathf.Lerp (_fromF, _destF, _perc);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _result);
		transform.localScale = Vector3.Lerp (_fromV3, _destV3, _perc);
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_result = _destF;
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, _result);
			transform.localScale = _destV3;
			tActive = false;
			tweenType = TweenType.none;
		}
	}
	
	/// <summary>
	/// Angles are Euler degrees, interpolated component by component with no wrap. A tween from 350
	/// to 10 therefore sweeps 340 degrees back through 180 instead of 20 forward.
	/// </summary>
	public virtual void Rotate (Vector3 _from, Vector3 _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.rotate;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destV3 = _to;
		_fromV3 = _from;

		// transform.rotation returns a copy, so eulerAngles is set on the local Quaternion, which
		// is then assigned back.
		Quaternion _rot = transform.rotation;
		_rot.eulerAngles = _from;
		transform.rotation = _rot;
	}

	public virtual void UpdateRotation ()
	{
		Vector3  _rotation = Vector3.Lerp (_fromV3, _destV3, GetCurveValue (_timer / _endTime));

		Quaternion _rot = transform.rotation;
		_rot.eulerAngles = _rotation;
		transform.rotation = _rot;

		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			transform.rotation = Quaternion.Euler(_destV3);
			tActive = false;
			tweenType = TweenType.none;
		}
	}

	/// <summary>
	/// Sets only Z and keeps the current X and Y Euler angles as eulerAngles reports them, in the
	/// 0..360 range.
	/// </summary>
	public virtual void RotateZ(float _from, float _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.rotatez;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destF = _to;
		_fromF = _from;
		
		Quaternion _rot = transform.rotation;
		Vector3 _vec = _rot.eulerAngles;
		_vec.z = _from;
		_rot.eulerAngles = _vec;
		transform.rotation = _rot;
	}
	
	public virtual void UpdateRotationZ()
	{
		float _result = Mathf.Lerp (_fromF, _destF, GetCurveValue (_timer / _endTime));

		Quaternion _rot = transform.rotation;
		Vector3 _vec = _rot.eulerAngles;
		_vec.z = _result;
		_rot.eulerAngles = _vec;
		transform.rotation = _rot;
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			_result = _destF;
			
			// Reads the rotation again so that X and Y changes made during this frame's step are
			// kept.
			_rot = transform.rotation;
			_vec = _rot.eulerAngles;
			_vec.z = _result;
			_rot.eulerAngles = _vec;
			transform.rotation = _rot;
			tActive = false;
			tweenType = TweenType.none;
		}
	}
	
	/// <summary>
	/// Unlike the alpha tweens, this drives all four channels of the SpriteRenderer colour, and it
	/// looks the component up with GetComponent on every write.
	/// </summary>
	public virtual void ColorTween (Color _from, Color _to, float _time, CurveType _curve)
	{
		this.curve = _curve;
		tweenType = TweenType.color;
		tActive = true;
		_timer = 0;
		_endTime = _time;
		_destC = _to;
		_fromC = _from;
		
		this.GetComponent<SpriteRenderer>().color = _from;
	}

	public virtual void UpdateColor ()
	{
		this.GetComponent<SpriteRenderer>().color = Color.Lerp (_fromC, _destC, GetCurveValue (_timer / _endTime));
		_timer += Time.deltaTime;
		
		if (_timer >= _endTime) {
			this.GetComponent<SpriteRenderer>().color = _destC;
			tActive = false;
			tweenType = TweenType.none;
		}
	}


}
