/*
 * Mirrors the shield state on the HUD by polling PlayerManager every frame. The count label is
 * rewritten only when the count changes, with zero wrapped in colour markup. The shield sprite and
 * its fade tween switch on or off only when usingShield changes, and the grenade sprite and tween
 * hide themselves when the grenade tween finishes.
 */
using UnityEngine;

// Handle the status of the shield and the power item.

[AddComponentMenu ("Character/Character Property UI")]
public class CharacterPropertyUI : MonoBehaviour {

	public UILabel m_shield;
	public UISprite m_shieldSprite;
	public TweenAlpha m_shieldTween;

	public UILabel m_grenade;
	public UISprite m_grenadeSprite;
	public TweenAlpha m_grenadeTween;
	
	bool d_usingShield = false;

	int d_lastShield = -1;

	// Use this for initialization
	void Start () {
		m_grenadeTween.SetOnFinished(OnTweenGrenade);
	}
	
	// Update is called once per frame
	void Update () {

		int shields = PlayerManager.instance.numberOfShield;
		if(shields != d_lastShield)
		{
			if(shields == 0)
				m_shield.text = "[FF2211]" + shields + "[-]";
			else
				m_shield.text = string.Empty+shields;
		}
		d_lastShield = shields;
		
		// d_usingShield remembers the previous frame's state, so the tween restarts only on the
		// frame shielding begins.
		if(!d_usingShield && PlayerManager.instance.usingShield){
			d_usingShield = true;
			m_shieldSprite.enabled = true;
			m_shieldTween.enabled = true;
			m_shieldTween.ResetToBeginning();
			m_shieldTween.PlayForward();
		}else if(d_usingShield && !PlayerManager.instance.usingShield){
			d_usingShield = false;
			m_shieldSprite.enabled = false;
			m_shieldTween.enabled = false;
		}
	}
	
	void OnTweenGrenade(){
		m_grenadeSprite.enabled = false;
		m_grenadeTween.enabled = false;
	}
}
