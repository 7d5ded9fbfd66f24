using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackgroundImageController : MonoBehaviour {
	public GameObject bgImageObject00;	// Background image object 00
	public GameObject bgImageObject01;	// Background image object 01
	public GameObject bgImageObject02;	// Background image object 02
	public GameObject bgImageObject03;	// Background image object 03
	public GameObject bgImageObject04;	// Background image object 04
	public GameObject bgImageObject05;	// Background image object 05
	public GameObject bgImageObject06;	// Background image object 06
	
	public void updateBGColor(List<Color> colorList) {	// Update block color
		if(colorList.Count >= 7) {	// Check the color list length
			// Update colors of the title background image objects
			bgImageObject00.GetComponent<Image>().color = colorList[0];
			bgImageObject01.GetComponent<Image>().color = colorList[1];
			bgImageObject02.GetComponent<Image>().color = colorList[2];
			bgImageObject03.GetComponent<Image>().color = colorList[3];
			bgImageObject04.GetComponent<Image>().color = colorList[4];
			bgImageObject05.GetComponent<Image>().color = colorList[5];
			bgImageObject06.GetComponent<Image>().color = colorList[6];
		}
	}
}
