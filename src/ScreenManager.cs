/*
 * Switches between UI panels driven by Animators with an Open bool, keeping one panel open at a
 * time. Opening a panel activates it and moves it last among its siblings so it draws on top. It
 * can also push the previous panel onto m_Backlist, and then it closes the current panel. OpenLast
 * pops that list to go back without pushing again. Closing clears the bool, and a coroutine waits
 * for the closed state before deactivating the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	const string k_OpenTransitionName = "Open";
	const string k_ClosedStateName = "GenericMenuClose";

	public Animator initiallyOpen;
    
	Animator m_Open;
	int m_OpenParameterId;
	Animator m_PreviouslySelectedAnimator;
	public bool closeAfterTransition = true;

	public List<Animator> m_Backlist = new List<Animator>();

	public void OnEnable ()
	{
		m_OpenParameterId = Animator.StringToHash (k_OpenTransitionName);

		if (initiallyOpen == null)
			return;
		
		OpenPanelRaw(initiallyOpen, true);
	}

	public void OpenLast ()
	{
		// With an empty backlist, last is -1 and the indexer throws, so an earlier panel must have
		// been pushed.
		int last = m_Backlist.Count - 1;
		var anim = m_Backlist[last];
		m_Backlist.RemoveAt(last);
		this.OpenPanelRaw(anim, false);
	}
	
	public void OpenPanel(Animator anim)
	{
		this.OpenPanelRaw(anim, true);
	}
	public void OpenPanelRaw (Animator anim,bool useBacklist)
	{
		if (m_Open == anim)
			return;

		anim.gameObject.SetActive (true);
		anim.transform.SetAsLastSibling();

		if (useBacklist && m_Open != null)
		{
			m_Backlist.Add(m_Open);
		}
		CloseCurrent();

		m_Open = anim;
		m_Open.SetBool (m_OpenParameterId, true);

		GameObject go = FindFirstEnabledSelectable (anim.gameObject);
	}

	static GameObject FindFirstEnabledSelectable (GameObject gameObject)
	{
		GameObject go = null;
		var selectables = gameObject.GetComponentsInChildren<Selectable> (true);
		foreach (var selectable in selectables) {
			if (selectable.IsActive () && selectable.IsInteractable ()) {
				go = selectable.gameObject;
				break;
			}
		}
		return go;
	}

	public void CloseCurrent()
	{
		if (m_Open == null)
			return;

		m_Open.SetBool(m_OpenParameterId, false);
		StartCoroutine(DisablePanelDeleyed(m_Open));
		m_Open = null;
	}
        
	IEnumerator DisablePanelDeleyed(Animator anim)
	{
		bool closedStateReached = false;
		bool wantToClose = true;
		while (!closedStateReached && wantToClose)
		{
			if (!anim.IsInTransition(0))
				closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(k_ClosedStateName);

			// If the panel is reopened while closing, the bool is true again and the loop stops
			// without deactivating it.
			wantToClose = !anim.GetBool(m_OpenParameterId);

			yield return new WaitForEndOfFrame();
		}
		
		if (closeAfterTransition && !anim.GetBool(m_OpenParameterId))
			anim.gameObject.SetActive(false);
	}
}
