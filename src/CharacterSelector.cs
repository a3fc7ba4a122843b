/*
 * Builds a side-scrolling row of character copies that one finger drags, with rubber-band
 * resistance past either end and coasting after release. Start lays the copies out, sets the
 * scroll limits and jumps to the stored active character; Update feeds touch deltas to DoScroll
 * every frame. Each character grows as it nears the selector's x, and the one reaching full scale
 * becomes selected and raises CHARACTER_SCROLLED. When motion stops, a coroutine eases that
 * character to the center, and a new touch cancels it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelector : MonoBehaviour
{
	public const string ResourcePath = "Character/";

	public float distance = 2.4f;
	public Transform containers;
    public float categoryGap = 0.5f;
    public Shader characterGrayscaleShader;

	public HippoSource hippoSource;
	IEnumerator scrollCoroutine;

	const float originalScale = 1.2f;
	const float scale = 1.68f;

    Character[] characters;
	Vector3 rotation = new Vector3(13.74f, 133.29f, 346.82f);
	/// <summary>
	/// Together with pixelWidth this gives the world units per screen pixel that convert touch
	/// deltas into container movement.
	/// </summary>
	float worldVisibleWidth = 0;
	float pixelWidth = 0;

	bool tracking = false;
	
	int selected = 0;
	
	public float marginSpringiness = 1;
	public float touchSpeed = 10;
	public float coastSpeed = 10;
	public float scrollMargin = 2;

	/// <summary>
	/// resistance is 1 inside the limits and falls toward 0 past them; marginPressure is the
	/// per-frame pull back toward the nearer limit.
	/// </summary>
	float resistance = 1;
	float marginPressure = 0f;
  	float scrollVector = 0;
    float scrollMax = 0;
	float scrollMin = 0;
	/// <summary>
	/// deltaY holds the last horizontal step in world units and decays while coasting; startTime
	/// marks the last frame with a non-zero drag.
	/// </summary>
	float deltaY = 0;
	float startTime = 0;
	bool isScrolling = false;

	void Start ()
	{
		// Calculate the visible screen size in world units
	    Camera camera = this.GetComponentInChildren<Camera>();
	    Vector3 startPoint = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
	    Vector3 endPoint = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, 0, 0));
        worldVisibleWidth = endPoint.x - startPoint.x;
        pixelWidth = camera.pixelWidth;
        

        // Instantiate all characters and place them in line
        // Also determine the horizontal limits for scrolling
        characters = new Character[hippoSource.characters.Length];
        Character[] allCharacters = hippoSource.characters;
        scrollMax = 0;
		float nextH = 0;
        for(int n = 0; n < allCharacters.Length; n ++)
        {
        	GameObject go = Instantiate(allCharacters[n].gameObject, Vector3.zero, Quaternion.Euler(rotation));
			go.name = allCharacters[n].name;
			go.transform.parent = this.containers;
			go.transform.localPosition = new Vector3(nextH, 0, 0);
			go.transform.localRotation = Quaternion.Euler(rotation);
			go.transform.localScale = Vector3.one * originalScale; 
			SetLayerRecursively(go, LayerMask.NameToLayer("Character"));
            Character c = go.GetComponent<Character>();
			c.index = n;
            c.unlocked = Settings.IsCharacterUnlocked(c.ID);
			characters[n] = c;

            // scrollMin ends as the last character's x; negated below, it becomes the container x
            // that centers that character. Example: categories A, A, B with distance 2.4 and gap
            // 0.5 give x 0, 2.4 and 5.3, so scrollMin is -5.3 and scrollMax stays 0.
            scrollMin = nextH;
			nextH += distance;
            if(n < allCharacters.Length - 1 && allCharacters[n+1].category != c.category)
            {
                nextH += categoryGap;
            }

			if(!c.unlocked)
			{
				SetShaderRecursively(go, characterGrayscaleShader);
			}
        }
		scrollMin = -scrollMin;

		// An active ID not found among the characters falls back to index 0, and this first jump
		// plays no sound.
		selected = ActiveIndexFromID(Settings.GetActiveCharacter());
		ScrollToIndex(this.selected, false);
		GlobalState.PushState(GlobalState.State.CHARACTER_SHOP);
	}
    
    private void SetLayerRecursively(GameObject o, int layer) {
        o.layer = layer;
        foreach (Transform child in o.transform) {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
    
    private void SetShaderRecursively(GameObject o, Shader shader) {
		SkinnedMeshRenderer renderer = o.GetComponent<SkinnedMeshRenderer>();
		if(renderer != null) {
			// Renderer.material gives this renderer its own material instance, so graying one copy
			// leaves the prefab's material unchanged.
			renderer.material.shader = shader;
			renderer.material.SetFloat("_GrayFactor", 1);
			
		}
		
		MeshRenderer meshRenderer = o.GetComponent<MeshRenderer>();
		if(meshRenderer != null) {
			meshRenderer.material.shader = shader;
			meshRenderer.material.SetFloat("_GrayFactor", 1);
		}
		
        foreach (Transform child in o.transform) {
            SetShaderRecursively(child.gameObject, shader);
        }
    }
	
	public void Ungrayscale(GameObject o) {
		SkinnedMeshRenderer renderer = o.GetComponent<SkinnedMeshRenderer>();
		if(renderer != null) {
			renderer.material.SetFloat("_GrayFactor", 0);
		}
		
		MeshRenderer meshRenderer = o.GetComponent<MeshRenderer>();
		if(meshRenderer != null) {
			 meshRenderer.material.SetFloat("_GrayFactor", 0);
		}
		
		foreach (Transform child in o.transform) {
			Ungrayscale(child.gameObject);
		}
	}
	
    void Update ()
    {
	    if(Input.touchCount > 0)
	    {
	    	Touch t = Input.GetTouch(0);
	       	if(t.phase == TouchPhase.Began)
	    	{
	    		// Resume scrolling
				if(scrollCoroutine != null)
				{
					// Stopping the snap coroutine lets the finger take over from wherever the
					// container currently is.
					StopCoroutine(scrollCoroutine);
					scrollCoroutine = null;
				}
				this.isScrolling = true;
	    	}
            DoScroll(t.deltaPosition.x, true);
        } else {
            DoScroll(0, false);
        }
    }

	void DoScroll(float dx, bool touching) {
		if(!isScrolling)
			return;
		
        this.scrollVector = this.containers.transform.localPosition.x;
		float originalVector = scrollVector;


	    // Limit scroll beyond range
        this.resistance = 1;
	    this.marginPressure = 0;
        if (this.scrollVector >= this.scrollMax)
        {
            // Lerp clamps its factor, so resistance falls linearly from 1 at the limit to 0 at
            // scrollMargin beyond it. Example: margin 2 with the container 1 past scrollMax gives
            // resistance 0.5 and a pull of -0.5 × marginSpringiness × frame time.
            this.resistance = Mathf.Lerp(1, 0, Mathf.Abs((this.scrollVector - this.scrollMax)/scrollMargin));
            this.marginPressure = -(1f - this.resistance) * marginSpringiness * Time.unscaledDeltaTime;
		}
        if (this.scrollVector <= this.scrollMin)
        {
            this.resistance = Mathf.Lerp(1, 0, Mathf.Abs((this.scrollVector - this.scrollMin) / scrollMargin));
			this.marginPressure = (1f - this.resistance) * marginSpringiness * Time.unscaledDeltaTime;
        }

		if(dx != 0)
		{
			// Converts the pixel delta to world units and damps it near the ends; the clamp keeps
			// the container within scrollMargin of either limit.
			this.deltaY = dx * touchSpeed * resistance * worldVisibleWidth/this.pixelWidth;
			this.scrollVector = Mathf.Clamp(scrollVector + this.deltaY, scrollMin - scrollMargin, scrollMax + scrollMargin);
			startTime = Time.realtimeSinceStartup;
		}

		if(!touching)
		{
			// The step fades to 0 as time since the last drag grows; with coastSpeed 10 it reaches
			// 0 after 0.1 s. The margin pull is added after the clamp.
			this.deltaY = Mathf.Lerp(this.deltaY, 0, (Time.realtimeSinceStartup - startTime)*coastSpeed) * resistance;
			this.scrollVector = Mathf.Clamp(scrollVector + this.deltaY, scrollMin - scrollMargin, scrollMax + scrollMargin) + marginPressure;
		}
		
		Vector3 v = this.containers.transform.localPosition;
		v.x = scrollVector;
		this.containers.transform.localPosition = v;

		UpdateSelectionByPosition();
		
		// Scrolling ends once the finger is up and the container moved less than 0.001 this frame,
		// which triggers the snap below.
		this.isScrolling = touching || Mathf.Abs(originalVector - scrollVector) > 0.001f;
		
        if(!this.isScrolling)
        {
            this.FixContainerPosition();
        }
	}
	
	void UpdateSelectionByPosition()
    {
		// Find scale of any character
		// Scale up if closest to center
        foreach(Character c in characters)
        {
		    float d = c.transform.position.x - transform.position.x;
            d = Mathf.Abs(d);
            // SmoothStep clamps its factor: within 0.8 units the scale is the full 1.68, beyond
            // 1.8 it is 1.2, and at 1.3 it is halfway, 1.44.
            float s = Mathf.SmoothStep(scale, originalScale, d - 0.8f);
			c.transform.localScale = new Vector3(s, s, s);
			
			// A character becomes selected only on reaching full scale, so between characters the
			// previous selection holds; each change plays the sound.
			if(s >= scale && c.index != selected)
			{
				this.selected = c.index;
                this.UpdateSelected(c, true);
			}
		}
    }

	void UpdateScaleBySelection(int index)
    {
        foreach(Character c in characters)
        {
			c.transform.localScale = c.index == index ? new Vector3(scale, scale, scale) : Vector3.one * originalScale;
		}
    }

    // Find character having specific ID
	int ActiveIndexFromID(string id)
	{
        foreach(Character c in characters)
        {
			if(c.ID == id)
				return c.index;
		}
        return 0;
	}

    public Character SelectedCharacter
    {
        get { return characters[selected];}
    }
	
	public Character ActiveCharacter
	{
		get { return characters[ActiveIndexFromID(Settings.GetActiveCharacter())];}
	}

    // =============
    // Scroll actions
    // =============
	void ScrollToIndex(int index, bool animate)
	{
		index = Mathf.Clamp(index, 0, characters.Length);
		Character c = characters[index];

		Vector3 v = this.containers.transform.localPosition;
		// Shifting the container by the negated local x puts this character at the container's
		// origin at once.
		v.x = -c.transform.localPosition.x;
		this.containers.transform.localPosition = v;
		
		UpdateScaleBySelection(index);
		
        this.UpdateSelected(c, false);
	}

    public void UpdateSelected(Character c, bool audio = true)
    {
        EventManager.TriggerEvent("CHARACTER_SCROLLED", new CharacterScrolledEventParams(c));
        if (audio) GameSound.PlaySoundEffect(AudioCtrl.Instance.machineSpin);
    }

	void FixContainerPosition()
    {
        if (scrollCoroutine != null)
        {
            StopCoroutine(scrollCoroutine);
            scrollCoroutine = null;
        }

		Character c = characters[this.selected];
		
		Vector3 v = this.containers.transform.localPosition;
		float d = Mathf.Abs(v.x + c.transform.localPosition.x);
		

		// Short distances snap quickly: d up to 0.1 takes 0.1 s, and d of 1.1 or more takes 0.5 s.
		float duration = Mathf.SmoothStep(0.1f, 0.5f, d - 0.1f);
		
        scrollCoroutine = MoveTo(-c.transform.localPosition, duration);
        StartCoroutine(scrollCoroutine);
	}

    IEnumerator MoveTo(Vector3 to, float duration)
    {
        Vector3 from = this.containers.transform.localPosition;
        float elapsed = 0;
        while (elapsed <= duration)
        {
            this.containers.transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);

            elapsed += Time.unscaledDeltaTime;
            this.UpdateSelectionByPosition();
            yield return null;
        }
		// After the loop the scales and position are set exactly, since the last frame's Lerp
		// factor can stop short of 1.
		UpdateScaleBySelection(this.selected);
        this.containers.transform.localPosition = to;
        this.scrollCoroutine = null;
    }

    void OnDrawGizmos()
    {
    }
	
	
}
