/*
 * Holds one achievement counter: its current value, the value it resets to, a threshold and a mode
 * string that decides which side of the threshold counts as active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Property : ScriptableObject {

	private string mName;
	private int mValue;
	private string mActivation;
	private int mActivationValue;
	private List<string> mTags;
	private int mInitialValue;
	
	public Property(string theName, int theInitialValue, string theActivation, int theActivationValue, List<string> theTags){
		mName = theName;
		mActivation = theActivation;
		mActivationValue = theActivationValue;
		mInitialValue = theInitialValue;
		mTags = theTags;
		// The value begins at the initial value through reset.
		reset();
	}
	
	void Start(){
		mTags = new List<string>();
	}

	/// <summary>
	/// Strict comparisons: with '&gt;' and threshold 0, value 1 is active but 0 is not; an unknown
	/// mode is never active.
	/// </summary>
	public bool isActive(){
		bool ret = false;
		if(mActivation == Achieve.ACTIVE_IF_GREATER_THAN){
			ret = mValue > mActivationValue;
		} else if(mActivation == Achieve.ACTIVE_IF_LESS_THAN){
			ret = mValue < mActivationValue;
		}
		return ret;
	}
	
	public void reset(){
		mValue = mInitialValue;
	}
	
	public void setValue(int _value){
		mValue = _value;
	}
	
	public int getValue(){
		return mValue;
	}
	
	public int getActivationValue(){
		return mActivationValue;
	}
	
	public string getActivation(){
		return mActivation;
	}
	
	public List<string> getTags(){
		return mTags;
	}
	
	public string getName(){
		return mName;
	}
}
