/*
 * Shows the active character as a child model of this object and rebuilds it at start and on each
 * CHARACTER_SELECTED event while enabled. A rebuild destroys the previous model, instantiates the
 * prefab for the stored ID and, for the default character only, swaps in one of five textures
 * chosen by PlayGame.SceneColorSeq. The fade and material methods act on the current model's
 * renderer material.
 */
using UnityEngine;

public class HeroModelCtrl : MonoBehaviour
{
    public Texture prefDefaultTexture1;
    public Texture prefDefaultTexture2;
    public Texture prefDefaultTexture3;
    public Texture prefDefaultTexture4;
    public Texture prefDefaultTexture5;

    private GameObject model;

    private void Start()
    {
        UpdateHeroModel();
    }

    private void OnEnable()
    {
        EventManager.StartListening("CHARACTER_SELECTED", OnCharacterSelected);
    }

    private void OnDisable()
    {
        EventManager.StopListening("CHARACTER_SELECTED", OnCharacterSelected);
    }

	private void OnCharacterSelected(EventManager.EventParams eventParams)
    {
        UpdateHeroModel();
	}

    private void UpdateHeroModel()
    {
        if (model != null)
        {
            Destroy(model);
        }

        string heroId = Settings.GetActiveCharacter();
        // An ID with no matching prefab yields the default character's prefab.
        GameObject prefab = HippoSource.Instance.CharacterPrefabByID(heroId);
        model = Instantiate (prefab);
        // Position and scale are then reset so the model sits exactly at this object's origin at
        // unit scale.
        model.transform.SetParent(transform, false);

        model.transform.localPosition = new Vector3(0, 0, 0);
        model.transform.localScale = Vector3.one;

        if (heroId == HippoSource.DefaultCharacterID)
        {
            Texture texture = prefDefaultTexture1;
            switch (PlayGame.SceneColorSeq)
            {
                case 1:
                    texture = prefDefaultTexture1;
                    break;
                case 2:
                    texture = prefDefaultTexture2;
                    break;
                case 3:
                    texture = prefDefaultTexture3;
                    break;
                case 4:
                    texture = prefDefaultTexture4;
                    break;
                case 5:
                    texture = prefDefaultTexture5;
                    break;
                // Sequence values other than 1 to 5 use the first texture.
                default:
                    texture = prefDefaultTexture1;
                    break;
            }
            // material gives the model its own copy, so the texture swap leaves the prefab's
            // material unchanged.
            model.GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
        }
    } 

    public void OnContact()
    {
        GetComponent<BorkenHeroCtrl>().StartBroken();
    }

	public void FadeOut(float duration)
    {
        GameUtil.FadeGO(this, model.GetComponent<Renderer>().material, "_Alpha", duration, 0.0f, 0f);
    }

    public void FadeIn(float duration)
    {
        GameUtil.FadeGO(this, model.GetComponent<Renderer>().material, "_Alpha", duration, 1.0f, 0f);
    }
	
	public Material GetMaterial()
	{
		return model.GetComponent<Renderer>().material;
	}
}
