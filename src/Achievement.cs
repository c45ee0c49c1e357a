/*
 * Stores an achievement's name, the names of the properties that must all be active to unlock it,
 * and its unlocked flag, which Achieve sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement : ScriptableObject {

	private string mName;
	private List<string> mProps;
	private bool mUnlocked;
	
	public Achievement(string theId, List<string> theRelatedProps){
		mName = theId;
		// The list passed in is kept as is, not copied.
		mProps = theRelatedProps;
		mUnlocked = false;
	}
	
	void Start(){
		mProps = new List<string>();
	}
	
	public string toString(){
		return "[Achivement " + mName +"]";
	}
	
	public void setUnlocked(bool _value){
		mUnlocked = _value;
	}
	
	public bool getUnlocked(){
		return mUnlocked;
	}
	
	public List<string> getProps(){
		return mProps;
	}
	
	public string getName(){
		return mName;
	}
}
