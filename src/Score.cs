/*
 * Draws an integer score as a row of digit images. Child Image objects are reused between redraws,
 * and more are created when the number gets longer. setScore, addScore and Active all redraw
 * through UpdateView.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public Sprite[] num;
	public GameObject unit;
	public int _score;
	public bool align_left;

	List<Image> children = new List<Image> ();
	public int sep = 2;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}

	public void UpdateView(){
		List<int> val = new List<int> ();
		int score = _score;
		int i = 0;
		// Digits are collected least significant first, so 305 gives [5,0,3]. A score of zero or
		// below yields no digits, so a single 0 is added.
		while (score > 0) {
			val.Add(score%10);
			score /=10;
			i++;
		}
		if (val.Count == 0) {
			val.Add(0);
		}
		// Right alignment keeps that order and lays digits leftward from x=0, so the ones digit
		// sits at the origin. Left alignment reverses the list and lays digits rightward.
		if (align_left) {
			val.Reverse ();
		}
		foreach (Image child in children) {
			child.gameObject.SetActive(false);
		}
		i = 0;
		float x = 0;
		foreach (int v in val) {
			if (children.Count <= i) {
				GameObject img = new GameObject();
				img.AddComponent<Image>();
				img.transform.SetParent(transform);
				children.Add(img.GetComponent<Image>());
			}
			children[i].sprite = num[val[i]];
			children[i].SetNativeSize();
			children[i].transform.localPosition = new Vector3(x, 0, 0);
			children[i].transform.localScale = new Vector3(1, 1, 1);
			children[i].gameObject.SetActive(true);
			if (align_left) {
				x += children[i].sprite.rect.width+sep;
			} else {
				x -= children[i].sprite.rect.width+sep;
			}
			i++;
		}
		
		// With left alignment, the unit object is placed just after the last digit.
		if (align_left) {
			unit.transform.localPosition = new Vector3(x, 0, 0);
		}
	}

	public void setScore(int score){
		_score = score;
		UpdateView ();
	}

	public void addScore(int score){
		_score += score;
		UpdateView ();
	}

	public int getScore(){
		return _score;
	}

	public void Active(){
		gameObject.SetActive (true);
		UpdateView ();
	}
}
