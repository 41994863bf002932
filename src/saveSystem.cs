/*
 * Wraps PlayerPrefs for string progress flags and the float camera speed, and flushes each write
 * with Save. The flags hold "yes" once a route or event is reached. isOneEnding and isFirstTime
 * answer from them as "yes"/"no" strings, while clear wipes the same ten flags.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class saveSystem : MonoBehaviour {
	public virtual void Start() {
		print(readFloat("camSpeed"));
		// GetFloat yields 0 for a missing key, so an unsaved speed gets the default of 2 on first
		// run.
		if (readFloat("camSpeed") == 0) {
			saveFloat("camSpeed", 2);
			GameObject.Find("speedSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value = 2;
		}
	}

	public virtual void Update() {}

	public virtual void save(string stage, string value) {
		PlayerPrefs.SetString(stage, value);
		PlayerPrefs.Save();
		print(read(stage));
	}

	public virtual void saveFloat(string stage, float value) {
		PlayerPrefs.SetFloat(stage, value);
		PlayerPrefs.Save();
	}

	public virtual string read(string stage) { return PlayerPrefs.GetString(stage); }

    public virtual float readFloat(string stage) { return PlayerPrefs.GetFloat(stage); }

	/// <summary>
	/// Leaves camSpeed untouched, so the speed setting survives a progress reset.
	/// </summary>
	public virtual void clear() {
		PlayerPrefs.DeleteKey("med_root_war");
		PlayerPrefs.DeleteKey("med_root_girl");
		PlayerPrefs.DeleteKey("med_root_milk");
		PlayerPrefs.DeleteKey("cave_root_milk");
		PlayerPrefs.DeleteKey("cave_root_exit");
		PlayerPrefs.DeleteKey("office_root_milk");
		PlayerPrefs.DeleteKey("office_root_door");
		PlayerPrefs.DeleteKey("other_coaster");
		PlayerPrefs.DeleteKey("other_stuck");
		PlayerPrefs.DeleteKey("start_keys");
	}

	/// <summary>
	/// Checks only the eight ending flags, so start_keys or med_root_war alone still give "no".
	/// </summary>
	public virtual string isOneEnding() {
		if (
		read("med_root_girl") == "yes" ||
		read("med_root_milk") == "yes" ||
		read("cave_root_milk") == "yes" ||
		read("cave_root_exit") == "yes" ||
		read("office_root_milk") == "yes" ||
		read("office_root_door") == "yes" ||
		read("other_coaster") == "yes" ||
		read("other_stuck") == "yes"
		) return "yes";
		else return "no";
	}

	/// <summary>
	/// Returns "yes" only while none of the ten flags reads "yes"; GetString gives an empty string
	/// for missing keys, which never matches.
	/// </summary>
	public virtual string isFirstTime() {
		if (
		read("start_keys") == "yes" ||
		read("med_root_war") == "yes" ||
		read("med_root_girl") == "yes" ||
		read("med_root_milk") == "yes" ||
		read("cave_root_milk") == "yes" ||
		read("cave_root_exit") == "yes" ||
		read("office_root_milk") == "yes" ||
		read("office_root_door") == "yes" ||
		read("other_coaster") == "yes" ||
		read("other_stuck") == "yes"
		) return "no";
		else return "yes";
	}

	public virtual void check() {
		// RuntimeServices.op_Addition joins each label and value into one printed line.
		print(RuntimeServices.op_Addition("med_root_war: ", read("med_root_war")));
		print(RuntimeServices.op_Addition("med_root_girl: ", read("med_root_girl")));
		print(RuntimeServices.op_Addition("med_root_milk: ", read("med_root_milk")));
		print(RuntimeServices.op_Addition("cave_root_milk: ", read("cave_root_milk")));
		print(RuntimeServices.op_Addition("cave_root_exit: ", read("cave_root_exit")));
		print(RuntimeServices.op_Addition("office_root_milk: ", read("office_root_milk")));
		print(RuntimeServices.op_Addition("office_root_door: ", read("office_root_door")));
		print(RuntimeServices.op_Addition("other_coaster: ", read("other_coaster")));
		print(RuntimeServices.op_Addition("other_stuck: ", read("other_stuck")));
	}
}
