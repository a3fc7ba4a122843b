/*
 * Runs the character slot machine: a show animation, a press-and-spin sequence that picks a random
 * character by category, and a reveal in which the chosen character dances. Press starts the long
 * StartPress coroutine only while allowSpin is true. StartAnimateShow sets it true 0.4 seconds
 * after each show and Press clears it, so each show allows one spin. StartPress announces
 * SPIN_START, calls Spin to pick the character and start StartRotateMachine, waits out the spin,
 * plays the gift-box reveal and announces SPIN_END. It then spawns the dancing copy and records
 * the unlock or coin spend in Settings; that copy is destroyed on the next show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachineCtrl : MonoBehaviour
{
	const float ShakeRange = 0.05f;
	/// <summary>
	/// The shader float used to fade the machine and gift-box materials. StartPress drives it to 0
	/// and StartAnimateShow restores it to 1.
	/// </summary>
	const string AlphaPropertyName = "_Alpha";

	public GameObject machineObj;
	public GameObject slotObj;
	public GameObject giftBox;
	public Material machineMat1;
	public Material machineMat2;
	public Material machineMat3;
	public Shader nonGrayscaleShader;

	public GameObject particles;

	public HippoSource hippoSource;
	public AnimationClip heroDanceClip;

	public GameObject spinedCharacterContainer;

	Animation anima;
	Vector3 animateFromLocalPos;
	Vector3 animateToLocalPos;

	bool allowSpin;

	GameObject spinedCharacterNode;

	/// <summary>
	/// Ease parameters chosen by Spin and read by EaseRotateFunc: rotateEaseA is the share of the
	/// rotation done by time fraction rotateEaseP.
	/// </summary>
	float rotateEaseP;
	float rotateEaseA;

	void Awake ()
	{
		anima = machineObj.GetComponent<Animation>();

		// The machine slides along local z from 1.0 to -5.8 when shown, and StartHide sends it
		// back to the first point.
		animateFromLocalPos = new Vector3(7.45f, 7.32f, 1.0f);
		animateToLocalPos = new Vector3(7.45f, 7.32f, -5.8f);
	}

	IEnumerator StartAnimateShow ()
	{
		const float moveDuration = 0.2f;

		slotObj.transform.localRotation = Quaternion.identity;
		machineObj.transform.localRotation = Quaternion.Euler(0, -180, 0);
		giftBox.transform.localPosition = animateToLocalPos + new Vector3(0.02f, 1.5f, -0.09f);
		// These materials and the gift box's sharedMaterial are shared assets that StartPress
		// fades to 0, so each show resets alpha to 1 before anything becomes visible.
		machineMat1.SetFloat(AlphaPropertyName, 1.0f);
		machineMat2.SetFloat(AlphaPropertyName, 1.0f);
		machineMat3.SetFloat(AlphaPropertyName, 1.0f);

		machineObj.transform.localPosition = animateFromLocalPos;
		giftBox.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		giftBox.GetComponent<Renderer>().sharedMaterial.SetFloat(AlphaPropertyName, 1.0f);
		giftBox.SetActive(false);
		GameUtil.MoveGO(this, machineObj, moveDuration, transform.TransformPoint(animateToLocalPos), 0);

		// The dancing character from the previous spin is destroyed here.
		if (spinedCharacterNode != null)
		{
			Destroy(spinedCharacterNode);
			spinedCharacterNode = null;
		}

		if (particles.activeInHierarchy)
			particles.SetActive(false);

		// Spinning stays blocked until the machine has finished sliding in, plus 0.2 seconds.
		allowSpin = false;

		yield return new WaitForSeconds(moveDuration + 0.2f);

		allowSpin = true;
	}

	public bool IsAllowSpin
	{
		get { return allowSpin; }
	}

	public void AnimateShow ()
	{
		gameObject.SetActive(true);
		StartCoroutine(StartAnimateShow());
	}

	public void AnimateHide ()
	{
		StartCoroutine(StartHide());
	}

	IEnumerator StartHide ()
	{
		if (spinedCharacterNode != null)
		{
			// A revealed character exists, so it is pushed 2 units along its own z instead of
			// sliding the machine out.
			Vector3 toPos = spinedCharacterNode.transform.TransformPoint(0, 0, 2);
			GameUtil.MoveGO(this, spinedCharacterNode, 0.2f, toPos, 0);
		}
		else
			GameUtil.MoveGO(this, machineObj, 0.2f, transform.TransformPoint(animateFromLocalPos), 0);

		yield return new WaitForSeconds(0.2f);

		gameObject.SetActive(false);
	}

	float EaseRotateFunc (float t)
	{
		float p = rotateEaseP;
		float a = rotateEaseA;
		// Maps time fraction t in 0..1 to rotation fraction. A quarter sine rises from 0 to a at t
		// = p, then a half sine eases from a to exactly 1 at t = 1, so the pieces meet at a and
		// the slot stops smoothly. With a = 0.97 and p = 0.543, 97% of the turn is done in the
		// first 54% of the time.
		if (t < p)
			return Mathf.Sin(Mathf.PI / 2 * t / p) * a;
		else
			return a + (1 - a) * 0.5f * (1 + Mathf.Sin((t - p) / (1 - p) * Mathf.PI - Mathf.PI / 2));
	}

	IEnumerator StartPress ()
	{
		// Trigger event SPIN_START
		StartSpinCharacterEventParams startSpinEventParam = new StartSpinCharacterEventParams(HippoSource.UnlockCost, Settings.GetCoin() - HippoSource.UnlockCost);
		// Announces the cost and the remaining balance before any coins are spent; MenuBattleCtrl
		// uses these to count its display down.
		EventManager.TriggerEvent("SPIN_START", startSpinEventParam);

		GameUtil.SmoothShakeGO(this, machineObj, 0.015f, 0.04f, 0.3f);

		const float animaSpeed = 3;
		anima["Press"].speed = animaSpeed;
		anima.Play("Press");
		// Press plays three times in a row at triple speed, matched by the three press sounds and
		// shakes below.
		anima.PlayQueued("Press").speed = animaSpeed;
		anima.PlayQueued("Press").speed = animaSpeed;

		GameSound.PlaySoundEffect(AudioCtrl.Instance.machinePress);

		yield return new WaitForSeconds(0.5416667f);

		GameSound.PlaySoundEffect(AudioCtrl.Instance.machinePress);
		GameUtil.SmoothShakeGO(this, machineObj, 0.015f, 0.04f, 0.15f);

		yield return new WaitForSeconds(0.5416667f);

		GameSound.PlaySoundEffect(AudioCtrl.Instance.machinePress);
		GameUtil.SmoothShakeGO(this, machineObj, 0.015f, 0.04f, 0.15f);

		yield return new WaitForSeconds(0.5416667f);

		GameUtil.RotateGO(this, machineObj, Vector3.up, 12, 0.5f, null);

		yield return new WaitForSeconds(0.6f);

		// Calculate spin duration
		float spinTime = Random.Range(10.0f, 13.0f);

		// Spin starts the rotation coroutine and returns at once, so the wait below covers
		// spinTime plus 1.4 seconds of settle time.
		GameObject prefCharacter = Spin(spinTime);

		yield return new WaitForSeconds(spinTime + 1.4f);

		GameSound.PlaySoundEffect(AudioCtrl.Instance.giftDrop);
		yield return new WaitForSeconds(0.1f);

		giftBox.SetActive(true);
		giftBox.transform.rotation = machineObj.transform.rotation;
		GameUtil.MoveGO(this, giftBox, 0.2f, giftBox.transform.TransformPoint(new Vector3(0, -1.423f, 0)), 0);

		yield return new WaitForSeconds(0.15f);

		yield return new WaitForSeconds(0.9f);

		GameUtil.MoveGO(this, giftBox, 0.2f, giftBox.transform.TransformPoint(new Vector3(-1, 0, 0)), 0);

		yield return new WaitForSeconds(0.2f);

		// The target is given in the parent's space. The box grows to full scale while the three
		// machine materials fade out.
		GameUtil.MoveGO(this, giftBox, 0.2f, giftBox.transform.parent.TransformPoint(new Vector3(9.15f, 8.83f, -7.46f)), 0);
		GameUtil.ScaleGO(this, giftBox, 0.2f, Vector3.one, 0);

		GameUtil.FadeGO(this, machineMat1, AlphaPropertyName, 0.2f, 0, 0);
		GameUtil.FadeGO(this, machineMat2, AlphaPropertyName, 0.2f, 0, 0);
		GameUtil.FadeGO(this, machineMat3, AlphaPropertyName, 0.2f, 0, 0);

		yield return new WaitForSeconds(0.6f);

		GameUtil.ScaleGO(this, giftBox, 0.1f, new Vector3(0.88f, 0.88f, 0.88f), 0);

		yield return new WaitForSeconds(0.1f);

		GameUtil.ShakeGO(this, giftBox, 0.01f, 0.5f);

		yield return new WaitForSeconds(0.5f);

		GameUtil.ScaleGO(this, giftBox, 0.2f, new Vector3(3, 3, 3), 0);
		// Fading the shared material leaves it at 0 alpha until StartAnimateShow resets it.
		GameUtil.FadeGO(this, giftBox.GetComponent<Renderer>().sharedMaterial, AlphaPropertyName, 0.2f, 0, 0);

		ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.IN, 0.1f);

		yield return new WaitForSeconds(0.1f);

		giftBox.SetActive(false);

		// Read before UnlockCharacter below; if checked afterwards, every result would count as an
		// already-owned hero.
		bool isSpinedHeroUnlocked = Settings.IsCharacterUnlocked(prefCharacter.GetComponent<Character>().ID);
		if (isSpinedHeroUnlocked == true)
			GameSound.PlaySoundEffect(AudioCtrl.Instance.oldHero);
		else
			GameSound.PlaySoundEffect(AudioCtrl.Instance.newHero);
		yield return new WaitForSeconds(0.1f);

		// Celebration particles play only for a new character; StartAnimateShow turns them off
		// again.
		if (isSpinedHeroUnlocked == false)
			particles.SetActive(true);

		// Trigger event SPIN_END
		EndSpinCharacterEventParams eventParams = new EndSpinCharacterEventParams();
		eventParams.charName = prefCharacter.GetComponent<Character>().name;
		eventParams.charCategory = prefCharacter.GetComponent<Character>().category;
		EventManager.TriggerEvent("SPIN_END", eventParams);

		yield return new WaitForSeconds(0.1f);

		ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.OUT, 0.1f);

		// Config dancing character
		spinedCharacterNode = new GameObject();
		spinedCharacterNode.transform.SetParent(spinedCharacterContainer.transform, false);
		// The copy sits under a fresh empty node, and the dance clip is added to that node's
		// Animation rather than to the copy.
		GameObject spinedCharacter = Instantiate(prefCharacter, Vector3.zero, Quaternion.identity);
		spinedCharacter.transform.SetParent(spinedCharacterNode.transform, false);
		spinedCharacter.transform.localPosition = new Vector3(0, 0.3535f, 0);
		spinedCharacter.transform.localScale = new Vector3(1, 1, 1);

		spinedCharacter.GetComponent<Character>().name = prefCharacter.GetComponent<Character>().name;
		spinedCharacter.GetComponent<Character>().category = prefCharacter.GetComponent<Character>().category;

		Animation animation = spinedCharacterNode.AddComponent<Animation>();
		animation.AddClip(heroDanceClip, "Dancing");
		animation["Dancing"].time = 0.64177775f;
		animation.Play("Dancing");

		// Moves the copy to this machine's layer and swaps each renderer's shader. Reading
		// .material gives the copy its own material instances, so the prefab's shared materials
		// are untouched.
		GameUtil.SetLayerRecurtive(spinedCharacter, gameObject.layer);
		SetShaderRecursively(spinedCharacter, nonGrayscaleShader);

		// An owned hero costs coins and dances once at 0.8 speed, and OldHeroDanceCtrl is added
		// 0.2 seconds after that dance ends. A new hero is unlocked, flagged in TempSetting and
		// dances in a loop. Only this branch calls SpendCoin here.
		if (isSpinedHeroUnlocked == true)
		{
			animation["Dancing"].speed = 0.8f;
			Settings.SpendCoin(HippoSource.UnlockCost, true);
			// The playback time is length divided by speed, so the old-hero dance follows the end
			// of this one.
			float danceDuration = animation["Dancing"].length / animation["Dancing"].speed;
			StartCoroutine(StartOldHeroDancing(spinedCharacter, danceDuration + 0.2f));
		}
		else
		{
			Settings.UnlockCharacter(prefCharacter.GetComponent<Character>());
			TempSetting.UnlockNewChar = true;
			animation["Dancing"].wrapMode = WrapMode.Loop;
		}
		// Both outcomes make the spun character the active one.
		Settings.SetActiveCharacter(prefCharacter.GetComponent<Character>().ID);

		yield return new WaitForSeconds(0.15f);
	}

	public void Press ()
	{
		Debug.Log("Start Press");

		// Extra presses while a spin runs, or before the show finishes, are ignored.
		if (allowSpin)
		{
			StartCoroutine(StartPress());
			allowSpin = false;
		}
	}

	IEnumerator StartOldHeroDancing (GameObject hero, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		hero.AddComponent<OldHeroDanceCtrl>();
	}

	GameObject Spin (float duration)
	{
		// Check prob
		float probilityIndex = Random.value;
		int cateIndex;
		GameObject prefCharacter;

        if (probilityIndex < 0.6f)
        {
            // Common
            cateIndex = 0;
            List<Character> charList = hippoSource.CharactersBycategory(CharacterCategory.COMMON);
            List<Character> commonCharacterList = new List<Character>();
            foreach (Character commonCharacter in charList)
            {
                // The common pool leaves out the IDs DEF-HERO and K.
                if (commonCharacter.ID != "DEF-HERO" && commonCharacter.ID != "K")
                {
                    commonCharacterList.Add(commonCharacter);
                }
            }
            prefCharacter = MathUtils.GetRandomItem(commonCharacterList).gameObject;
        }
        else if (probilityIndex < 0.9f)
        {
            // Rare
            cateIndex = 1;
            prefCharacter = MathUtils.GetRandomItem(hippoSource.CharactersBycategory(CharacterCategory.RARE)).gameObject;
        }
        else if (probilityIndex < 0.99f)
        {
            // Unique
            cateIndex = 2;
            prefCharacter = MathUtils.GetRandomItem(hippoSource.CharactersBycategory(CharacterCategory.UNIQUE)).gameObject;
        }
        else
        {
            // Unicorn
            cateIndex = 3;
            prefCharacter = MathUtils.GetRandomItem(hippoSource.CharactersBycategory(CharacterCategory.UNICORN)).gameObject;
        }

        // Calculate ease function
        probilityIndex = Random.value;
        // A second roll picks a from four bands, each with a 25% chance; a lower a means less of
        // the turn is done in the fast first phase.
        if (probilityIndex < 0.25f)
            // Maximum range
            rotateEaseA = Random.Range(0.98f, 0.995f);
		else if (probilityIndex < 0.5f)
			// Default
			rotateEaseA = Random.Range(0.97f, 0.98f);
		else if (probilityIndex < 0.75f)
			// Almost same to default
			rotateEaseA = Random.Range(0.95f, 0.97f);
		else
			rotateEaseA = Random.Range(0.85f, 0.95f);
		// p follows a linearly: a = 0.97 gives p ≈ 0.543, and the bands give p from about 0.200 (a
		// = 0.85) to 0.615 (a = 0.995).
		rotateEaseP = 2.857f * rotateEaseA - 2.228f;

		// Calculate angle
		float rotateCycle = Mathf.Floor(rotateEaseP * duration * 360 * 5 / 3.5f / 360);
		float deltaAngle = rotateCycle * 360 + cateIndex * 90;

		StartCoroutine(StartRotateMachine(deltaAngle, duration));

		return prefCharacter;
	}

	IEnumerator StartRotateMachine (float deltaAngle, float duration)
	{
		GameSound.PlaySoundEffect(AudioCtrl.Instance.machineSpin);

		float preAngleCounter = 0;
		float soundCounter = 0;

		float t = 0;
		// The axis is fixed in world space at the start, so turning the machine during the spin
		// does not change it.
		Vector3 axis = slotObj.transform.TransformDirection(Vector3.right);
		while (t < duration)
		{
			t += Time.deltaTime;
            // Clamping t makes the last frame evaluate the ease at exactly 1, so the total
            // rotation lands on deltaAngle.
            t = Mathf.Min(duration, t);

			float angleCounter = Mathf.Min(deltaAngle * EaseRotateFunc(t / duration), deltaAngle);
			// Rotates by the per-frame difference so the applied angles add up to the eased total.
			float da = angleCounter - preAngleCounter;
			preAngleCounter = angleCounter;

			slotObj.transform.RotateAround(slotObj.transform.position, axis, da);

			soundCounter += da;
			// A click plays roughly every 90 degrees; the counter resets to 0 rather than carrying
			// the remainder.
			if (soundCounter > 90)
			{
				soundCounter = 0;
				GameSound.PlaySoundEffect(AudioCtrl.Instance.machineSpin);
			}

			yield return null;
		}

		GameSound.PlaySoundEffect(AudioCtrl.Instance.machineRotateFinish);
	}

	public static void SetShaderRecursively (GameObject o, Shader shader)
	{
		// Applies the shader to skinned and plain mesh renderers on this object, then recurses
		// through every child at any depth.
		SkinnedMeshRenderer skinrenderer = o.GetComponent<SkinnedMeshRenderer>(); 
		if (skinrenderer != null)
			skinrenderer.material.shader = shader;
		MeshRenderer renderer = o.GetComponent<MeshRenderer>();
		if (renderer != null)
			renderer.material.shader = shader;

		foreach (Transform child in o.transform)
			SetShaderRecursively(child.gameObject, shader);
	}
}
