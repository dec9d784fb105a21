/*
 * Shows a Text's number as sprites. SetNum2Image either splits the text on '*', with each part
 * choosing from its own sprite set, or pads or clamps it to the image count and maps each digit
 * through the first set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 将数字text对应数字图片
/// </summary>
[System.Serializable]
public class ImageArray
{
	public Sprite[] sprite;
}

public class NumberToImage : MonoBehaviour 
{

	[Tooltip("数字转图片显示区域")]public Image[] image;
	[Tooltip("图片Sprite存储")]public ImageArray[] imageArray;
	[Tooltip("空白位置为是否置0或者为-1")]public bool SetBlankToZero = true;
	[Tooltip("是否是纯数字转换相同对应数字图片")]public bool UseSameImageArray = false;
	/// <summary>
	/// Static, so all instances share these buffers; each SetNum2Image call fills and consumes them
	/// in one pass.
	/// </summary>
	private static string NumberText;
	private static string[] parts;
	public static NumberToImage self;

	void OnEnable()
	{
		self = this;
		SetNum2Image();
	}
	
	public void SetNum2Image()
	{
		NumberText = gameObject.GetComponent<Text>().text;
		if(NumberText == string.Empty)
		{
			NumberText = "0";
		}
		if(!UseSameImageArray)
		{
			parts = NumberText.Split('*');
			for(int i = 0; i < parts.Length; i++)
			{
				Num2Ima(i);
			}
		}
		else
		{
			// With 3 images, "7" becomes "aa7", which yields 0,0,7, or -1,-1,7 when SetBlankToZero
			// is off. "1234" becomes "999".
			if(NumberText.Length < image.Length)//补足长度
			{
				int padCount = image.Length - NumberText.Length;
				for(int i=0;i<padCount;i++)
				{
					NumberText = "a" + NumberText;
				}
			}
			else if(NumberText.Length > image.Length)//赋值为image长度的9
			{
				NumberText = string.Empty;
				for(int i=0;i<image.Length;i++)
					NumberText = "9" + NumberText;
			}
			parts = new string[NumberText.Length];
			for(int i = 0; i < NumberText.Length; i++)
			{
				parts[i] = NumberText.Substring(i,1);
				if(parts[i].Equals("a"))
				{
					if(SetBlankToZero)
					{
						parts[i] = "0";
					}
					else
					{
						parts[i] = "-1";
					}
				}
			}
			for(int i=0;i<parts.Length;i++)
			{
				Num2ImaUseSame(i);
			}
		}
	}
	void Update()
	{
	}
	/// <summary>
	/// A negative part hides image n; otherwise part n indexes sprite set n.
	/// </summary>
	public void Num2Ima(int n)
	{
		if(int.Parse(parts[n])>=0)
		{
			image[n].sprite = imageArray[n].sprite[int.Parse(parts[n])];
			image[n].gameObject.SetActive(true);
		}
		else
		{
			image[n].gameObject.SetActive(false);
		}
	}
	public void Num2ImaUseSame(int n)
	{
		if (int.Parse (parts [n]) >= 0)
		{
			image [n].sprite = imageArray [0].sprite [int.Parse (parts [n])];
			image [n].gameObject.SetActive (true);
		} else
		{
			image [n].gameObject.SetActive (false);
		}
	}

}
