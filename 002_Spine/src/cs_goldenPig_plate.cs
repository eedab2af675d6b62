/*
 * Spins one golden-pig plate by rotating it in 90° steps with HOTween and lets the player cut the
 * spin short, with four image items whose range comes from SetRange.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_goldenPig_plate : cs_nineSquare_plate {

	private int _min;
	private int _max;

	private void Awake() {
		// One spin is 8 turns of 0.04 s plus a final 0.32 s, 0.64 s in all.
		MAX_TURN = 8;
		RUN_TIME = 0.04f;
		LAST_TIME = RUN_TIME * 8f;
	}

	//因照片數量不同
	public void SetRange(int min, int max){
		_min = min;
		_max = max;
	}

	override protected void initSlotPlateIdem( int startFrame ) {
		
		atc = new cs_superEight_plate_Idem[ 4 ];
		for ( int j = 0 ; j < 4 ; j++ ) {
			GameObject unitPlate = base.transform.Find( "UnitGroup/UnitPlate" + j.ToString() ).gameObject;
			cs_superEight_plate_Idem idem = new cs_superEight_plate_Idem();
			// _min and _max must already be set by SetRange, or the items get the default range
			// 0..0.
			idem.setRange(_min,_max);
			idem.Create( unitPlate, j );  
			atc[j] = idem;
			// Item 1 shows the start frame, and the other three show random frames.
			if(j == 1) {
				atc[j].setPlate( _slotType, startFrame );
			} else {
				atc[j].setPlateRandom( _slotType , false );
			}
		}
		
	}	

	override public void spin() {
		
		// Any running sequence is killed first, so repeated calls never stack tweens.
		if (_sequence != null) {
			_sequence.Pause();
			_sequence.Kill ();
			_sequence = null;
		}
		
		_sequence = new Sequence(new SequenceParms());
		
		for ( int i = 0; i < MAX_TURN; i++) {
			// Each relative 90° turn calls updatePlate on completion; the last 180° turn calls
			// aniStop.
			_sequence.Append(HOTween.To(base.gameObject.transform, RUN_TIME,
			                            new TweenParms().Prop("localEulerAngles", new Vector3(0,90,0), true)
			                            .Ease( EaseType.Linear )
			                            .OnStepComplete( updatePlate )
			                            ));
		}
		
		_sequence.Append(HOTween.To(base.gameObject.transform, 0,
		                            new TweenParms().Prop("localScale",new Vector3(1,1,1))));
		
		
		
		_sequence.Append(HOTween.To(base.gameObject.transform, LAST_TIME,
		                            new TweenParms().Prop("localEulerAngles", new Vector3(0,180,0), true)
		                            .Ease( EaseType.Linear )
		                            .OnComplete( aniStop )
		                            ));
		
		
		
		
		_sequence.Play();
		
	}//spin.
	
	override public void stopByPlayer() {
		
		
		if ( _runState == 1 ) { // 不是在轉的狀態不能按

			if( _sequence != null )
				_sequence.Kill();

			// 中獎不模糊
			for( int i = 0 ; i < 4 ; i++ ) {
				int pos = atc[i].plate_position;

				if( _hasFuzzy && ( ( pos == 0 ) || ( pos == 1 ) ) ) {
					atc[i].setPlate( _slotType, atc[i].getCurIndex() );
				} else if( pos == 3) {
					atc[i].isFaceSide = true;
					atc[i].setPlate( _slotType, _final_plate);
				}
			}
			
			// Example: y=270 and _lastEulerAngle=180 give leftAngle 90, pre_turnAngle 90 and
			// pre_turnTime 0.32−0.05=0.27, so the tween lasts 0.216 s. A wrap such as 45−315 adds
			// 360 and gives 90.
			float moveAngle = Mathf.Round ( transform.localEulerAngles.y );
			
			float leftAngle = moveAngle - _lastEulerAngle;
			if( leftAngle < 0f ) // 負值轉成正值
				leftAngle += 360f;	
			
			// 最後前半段需要轉動的角度
			float pre_turnAngle = 180f - leftAngle;
			
			// 最後前半段需要轉動的時間
			float pre_turnTime = pre_turnAngle / 90f * LAST_TIME - 0.05f;
			
			Sequence s = new Sequence(new SequenceParms());
			
			s.Append(HOTween.To(base.gameObject.transform, 0f,
			                    new TweenParms().Prop("localScale",new Vector3(1,1,1))));			
			
			
			s.Append(HOTween.To(base.gameObject.transform,
			                    pre_turnTime * 0.8f,
			                    new TweenParms().Prop("localEulerAngles", new Vector3(0,pre_turnAngle,0), true)
			                    .Ease( EaseType.Linear )
			                    .OnComplete( aniStop )));
			
			
			s.Play();
		}
		
	}	

}
