/*
 * Slot machine overlay: Show activates it and plays a staggered intro, and Hide fades it out and
 * deactivates it. Spin events from EventManager hide the back button during a spin and then show
 * the won character's name and category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuSlotMachineCtrl : MonoBehaviour {

	public GameObject playBtn;
	public GameObject backBtn;
	public GameObject costMenu;
	public SlotMachineCtrl slotMachineCtrl;
	public Text heroNameText;
	public Text heroCategoryText;

	void OnEnable() {
		EventManager.StartListening("SPIN_START", OnSpinStart);
		EventManager.StartListening("SPIN_END", OnSpinEnd);
	}

	void OnDisable() {	
		EventManager.StopListening("SPIN_START", OnSpinStart);
		EventManager.StopListening("SPIN_END", OnSpinEnd);
	}

	/// <summary>
	/// Resets to the pre-spin look: character texts hidden, back button transparent, play button
	/// off, cost menu at zero width.
	/// </summary>
	IEnumerator StartAnimateShow() {
		slotMachineCtrl.AnimateShow();
		heroNameText.gameObject.SetActive(false);
		heroCategoryText.gameObject.SetActive(false);

		GameUtil.SetUIOpacity(backBtn, 0f);
		costMenu.GetComponent<RectTransform>().localScale = new Vector3(0f, 1f, 1f);
		playBtn.SetActive(false);
		// After 0.3 s the back button fades in and the cost menu grows horizontally to full size.
		yield return new WaitForSeconds(0.3f);
		costMenu.SetActive(true);

		GameUtil.FadeInUI(this, backBtn, 0.2f);

		GameUtil.ScaleUI(this, costMenu, new Vector3(1f, 1f, 1f), 0.2f); 
	}

	IEnumerator StartAnimateHide() {
		GameUtil.FadeOutUI(this, backBtn, 0.2f);

		slotMachineCtrl.AnimateHide();
		// Deactivates only after the 0.2 s fade, which also runs OnDisable and unsubscribes the
		// spin events.
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

	public void Show() {
		gameObject.SetActive(true);
		StartCoroutine(StartAnimateShow());
	}

	public void Hide() {
		StartCoroutine(StartAnimateHide());
	}

	public void OnTouchSlotMachine() {
		// Presses ignored while the machine does not allow a spin.
		if (slotMachineCtrl.IsAllowSpin) {
			slotMachineCtrl.Press();
		}
	}

	void OnSpinStart(EventManager.EventParams param) {
		// With the back button inactive, neither a tap nor Escape (Update checks
		// activeInHierarchy) can leave during a spin.
		backBtn.SetActive(false);
	}

	void OnSpinEnd(EventManager.EventParams param) {
		backBtn.SetActive(true);
		playBtn.SetActive(true);
		costMenu.SetActive(false);

		// Char name
		heroNameText.gameObject.SetActive(true);
		heroCategoryText.gameObject.SetActive(true);
		// Assumes SPIN_END always carries EndSpinCharacterEventParams.
		EndSpinCharacterEventParams args = (EndSpinCharacterEventParams)param;
		heroNameText.text = args.charName;
		// Category text and colour both come from the same category value.
		heroCategoryText.text = args.charCategory.ToString();
		heroCategoryText.color = Character.CategoryColor(args.charCategory); 
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)
			&& MenuCtrl.instance.GetState() == MenuCtrl.State.SLOT_MACHINE
			&& backBtn.activeInHierarchy) {
			MenuCtrl.instance.HideSlotMachine();
		}
	}
}
