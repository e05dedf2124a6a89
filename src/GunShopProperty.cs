/*
 * Draws one row of the shop detail panel: an attribute label with a number and two overlaid bars,
 * a skill icon with its description, or a description alone. Each setter shows the row's
 * GameObject when given a sprite name (for skills, also a skillIcon widget) and hides it when the
 * name is null or empty.
 */
using UnityEngine;

public class GunShopProperty : MonoBehaviour 
{
	public ShopPropertyType propertyType	=	ShopPropertyType.Attribute;
		
	public UISprite propertyName;
	
	public UILabel value;
		
	/// <summary>
	/// The value that fills a bar to the background's width; GunShopMainInfo sets it per attribute
	/// before calling setAttributeValue.
	/// </summary>
	public float value_Max = 200;
	
	public UISprite progressbar_bg;
	public UISprite progressbar_plus;
	public UISprite progressbar_base;
	
	public float progressbar_plus_value = 180;
	public float progressbar_base_value = 150;
	
	private string spriteName = "property_damage";

	public void Start () 
	{
	
	}
	
	public void setProperty(int tabIdx, int itemIdx, int propertyIdx)
	{
		
		
		
	}// end of setProperty()
	
	public void setAttributeValue(string spriteName, float baseValue, float plusValue)
	{
		/*
			武器屬性顯示
		*/
		if(spriteName!=null && spriteName!=string.Empty)
		{
			gameObject.SetActive(true);
			
			// 命名 
			propertyName.spriteName = spriteName;
			propertyName.MakePixelPerfect();
			
			// 數字
			value.text	=	""+ Mathf.Max( baseValue, plusValue );
			
			

			// 比例：plus
			progressbar_plus_value = Mathf.Min( value_Max, plusValue );
			// The plus bar is clamped to 0.1..value_Max, the base bar only to value_Max; the
			// number shown is the larger of base and plus.
			progressbar_plus_value = Mathf.Max( progressbar_plus_value, 0.1f);	// 數值過小會導致版型大小異常，應該避免
			
			Vector3 _scale 	= 	progressbar_plus.transform.localScale;
			// Width = background x scale × value / value_Max. Example: background 400, value_Max
			// 1000, plus 300 gives 120; base 250 gives 100.
			float	_plus	=	progressbar_bg.transform.localScale.x * progressbar_plus_value / value_Max;
			
			_scale.x 		= 	_plus;
			
			progressbar_plus.transform.localScale = _scale;
			
			
			// 比例：base 
			progressbar_base_value = Mathf.Min( value_Max, baseValue );
			float	_base 	=	progressbar_bg.transform.localScale.x * progressbar_base_value / value_Max;
			
			Vector3 _base_scale	=	progressbar_base.transform.localScale;
			
			_base_scale.x = _base;
			
			progressbar_base.transform.localScale = _base_scale;
		}
		else
			gameObject.SetActive(false);
		
	}// end of setAttributeValue()
	
	
	/*
		Skill Properties
	*/
	public UISprite skillIcon;
	public UISprite description;
	
	public void setSkillValue(string skillIconName, string descriptionName)
	{
		if(skillIcon!=null && !string.IsNullOrEmpty(skillIconName))
		{
			gameObject.SetActive(true);
			
			skillIcon.spriteName	=	skillIconName;
			description.spriteName	=	descriptionName;
		}
		else
			gameObject.SetActive(false);
	}// end of setSkillValue()
	
	
	public void setDescription(string descriptionName)
	{
		if(descriptionName!=null && descriptionName !=string.Empty)
		{
			gameObject.SetActive(true);
			
			description.spriteName	=	descriptionName;
		}
		else
			gameObject.SetActive(false);
	}
}
