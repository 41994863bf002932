/*
 * Shows the memory area, switches to the love background music and spawns one leaf prefab per
 * texture under the area. It tells three lines, each lasting four seconds and started five seconds
 * apart. Then it hides the area, saves med_root_girl as yes and starts lastDialog.
 */
using System.Collections;
using UnityEngine;

public partial class psyMan
{
	public virtual IEnumerator toClassMate()
	{
		memoryArea.active = true;
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).playBgMusic(loveBackground, 0.2f);
		for (int i = 0; i < leavesTextures.Length; i++)
		{
			GameObject leaf = UnityEngine.Object.Instantiate<GameObject>(leavesTellingPF, memoryArea.transform.position, memoryArea.transform.rotation);
			// The leaves are parented to the memory area, so hiding the area at the end hides them
			// too.
			leaf.transform.parent = memoryArea.transform;
			leaf.GetComponent<Renderer>().material.mainTexture = leavesTextures[i];
		}
		StartCoroutine(leavesTell("There was a girl in my class.", 4f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(leavesTell("We sat at the same desk.", 4f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(leavesTell("One day she didn't come to school.", 4f));
		yield return new WaitForSeconds(5f);
		memoryArea.active = false;
		((saveSystem)GameObject.Find("Player").gameObject.GetComponent(typeof(saveSystem))).save("med_root_girl", "yes");
		StartCoroutine(lastDialog());
	}
}
