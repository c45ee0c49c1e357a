/*
 * Holds named integer properties and achievements built from them, unlocking an achievement once
 * all its properties pass their thresholds. init must run before any define call, since it creates
 * both dictionaries and drops anything defined earlier. Every value change goes through
 * doSetValue, where the activation mode can block moves away from the threshold. checkAchievements
 * then tests each locked achievement, reports progress to GameCenter and records new unlocks in
 * DataManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achieve : MonoBehaviour {
	
	public static Achieve Instance;
	
	public static string ACTIVE_IF_GREATER_THAN = ">";
	public static string ACTIVE_IF_LESS_THAN = "<";
	
	public Dictionary<string, Property> mProps;
	public Dictionary<string, Achievement> mAchievements;
	
	void Awake(){
		Instance = this;
	}
	
	void Start () {
	}
	
	public void init(){
		mProps = new Dictionary<string, Property>();
		mAchievements = new Dictionary<string, Achievement>();
	}
	
	public void defineProperty(string theName, int theInitialValue, string theActivationMode, int theValue, List<string> theTags){
		mProps.Add(theName, new Property(theName, theInitialValue, theActivationMode, theValue, theTags));
	}
	
	public void defineAchievement(string theName, List<string> theRelatedProps){
		checkPropertyExists(theRelatedProps);
		mAchievements.Add(theName, new Achievement(theName, theRelatedProps));
	}
	
	public int getValue(string theProp){
		checkPropertyExists(theProp);
		return mProps[theProp].getValue();
	}
	
	public void addValue(string theProp, int theValue){
		setValue(theProp, getValue(theProp) + theValue, false);
	}
	
	public void addValue(List<string> theProp, int theValue){
		for (int i = 0; i < theProp.Count; i++) {
			setValue(theProp[i], getValue(theProp[i]) + theValue, false);
		}
	}
	
	public void setValue(string theProp, int theValue, bool theIgnoreActivationContraint){
		doSetValue(theProp, theValue, theIgnoreActivationContraint);
	}
	
	public void setValue(List<string> theProp, int theValue, bool theIgnoreActivationContraint){
		for (int i = 0; i < theProp.Count; i++) {
			// Adds theValue to each current value rather than setting it, then forwards the flag.
			doSetValue(theProp[i], getValue(theProp[i]) + theValue, theIgnoreActivationContraint);
		}
	}
	
	private void doSetValue(string theProp, int theValue, bool theIgnoreActivationContraint = false){
		checkPropertyExists(theProp);
		// Unless the constraint is ignored, '>' mode keeps the larger of new and current, so
		// values only rise: current 5, new 3 stays 5. '<' mode keeps the smaller, and any other
		// mode stores the value as given.
		if(!theIgnoreActivationContraint){
			if(mProps[theProp].getActivation() == ACTIVE_IF_GREATER_THAN){
				theValue = theValue > mProps[theProp].getValue()? theValue : mProps[theProp].getValue();
			} else if(mProps[theProp].getActivation() == ACTIVE_IF_LESS_THAN){
				theValue = theValue < mProps[theProp].getValue()? theValue : mProps[theProp].getValue();
			}
		}
		mProps[theProp].setValue(theValue);
	}
	
	/// <summary>
	/// Returns true when theTags is non-empty and the property has at least one tag; the tag
	/// strings themselves are not compared, and an empty theTags gives false.
	/// </summary>
	private bool hasTag(Property theProp, List<string> theTags){
		bool ret = false;
		for(int i = 0; i < theTags.Count; i ++){
			if(theProp.getTags() != null && theProp.getTags().Count > 0){
				ret = true;
				break;
			}
		}
		
		return ret;
	}
	
	private void checkPropertyExists(string theProp){
		string errors = string.Empty;
		// Only logs when the name maps to a null entry; it never stops the caller.
		if(mProps[theProp] == null){
			errors = theProp;
		}
		
		if(errors.Length > 0){
			Utils.DebugLog("Unknown achievement property \"" + errors + "\". Check if it was correctly defined by defineProperty().");
		}
	}
	
	private void checkPropertyExists(List<string> theProp){
		string errors = string.Empty;
		for(int i = 0; i < theProp.Count; i++){
			if(mProps[theProp[i]] == null){
				errors = theProp[i];
			}
		}
		
		if(errors.Length > 0){
			Utils.DebugLog("Unknown achievement property \"" + errors + "\". Check if it was correctly defined by defineProperty().");
		}
	}
	
	public void checkAchievements(List<string> theTags){
		foreach(string key in mAchievements.Keys){
			Achievement a = mAchievements[key];
			if(!a.getUnlocked()){
				int checkedProps = 0;
				for(int i = 0; i < a.getProps().Count; i++){
					Property p;
					mProps.TryGetValue(a.getProps()[i], out p);
					
					// The target sent is the activation value plus one, the smallest value that
					// passes isActive's strict '>' test: activation 10 reports 11.
					GameCenter.Instance.reportAchievement(a.getName(), p.getValue(), p.getActivationValue() + 1);
					
					
					if(theTags == null || hasTag(p, theTags)){
						if(p.isActive()){
							checkedProps ++;
						}
					}
				}
				
				// Unlocks only when every related property is active. A DataManager value other
				// than 0 for the name skips both the popup and the save; otherwise the popup shows
				// on every platform but Android and 1 is stored.
				if(checkedProps == a.getProps().Count){
					a.setUnlocked(true);
					if(DataManager.Instance.getData(a.getName()) == 0){
						if(Application.platform != RuntimePlatform.Android){
							AchievementManager.Instance.showPopup(a.getName());
						}
						DataManager.Instance.setData(a.getName(), 1);
					}
				}
			}
		}
	}
}
