/*
 * Leads the player through an ordered list of lessons, with current_lesson as the position. While
 * LessonContainer is open, each frame shows the lesson's localized title and description and
 * cycles its images every SlideSpeed seconds. A lesson advances when its condition is met, such as
 * reaching a target object, a Human flag (isTrowed, isCathFish, isGetFish) turning true, or the
 * saved LEVEL becoming 1. Advancing reopens the container and restarts the slides, and index 5
 * sets lessons_done.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	public Lesson[] Lessons;
	public GameObject LessonContainer;
	public GameObject LessonButton;

	public Image ImageShowWindow;
	public int current_lesson;
	int current_image;
	public Text Title_Lesson;
	public Text Title;
	public Text Description;
	public Text ImageIndex;
	public float SlideSpeed = 1f;
	float image_time;
	public bool lessons_done;



	// Use this for initialization
	void Start () {
	
		if (PlayerPrefs.GetInt ("LEVEL", 0) > 0) {
			// Disabling the object stops later Updates, but the rest of Start still runs and
			// activates the container.
			transform.gameObject.SetActive(false);
		}
		LessonContainer.SetActive (true);
		image_time = SlideSpeed;
	}
	void ShowSlides()
	{
		image_time -= Time.deltaTime;
		if (image_time < 0) {
			// Steps to the next image and wraps to 0 after the last one: with three images the
			// order is 0, 1, 2, 0.
			if(current_image < Lessons[current_lesson].Images.Length)
			current_image++;
			if(current_image == Lessons[current_lesson].Images.Length)
				current_image =0;
			ImageShowWindow.sprite = Lessons[current_lesson].Images[current_image];
			image_time = SlideSpeed;
		}
		ImageIndex.text = (1 + current_image).ToString() + " / " +  Lessons[current_lesson].Images.Length.ToString();
	}
	public void ResetSlides()
	{
		current_image = 0;
		image_time = SlideSpeed;
		ImageShowWindow.sprite = Lessons[current_lesson].Images[0];
	}

	// Update is called once per frame
	void Update () {
		if(LessonContainer.activeSelf)
		{
			if(!lessons_done)
			{
				Title_Lesson.text = LanguageManager.Instance.GetText("FISHING_LESSON") + " " + (1 + current_lesson).ToString() + " / " + Lessons.Length.ToString();
			}
			else
			{
				Title_Lesson.text = LanguageManager.Instance.GetText("WELL_DONE");
			}
		Title.text = LanguageManager.Instance.GetText("LESSON_TITLE_"+ current_lesson);
		Description.text = LanguageManager.Instance.GetText("LESSON_DESCRIPTION_" + current_lesson);
		ShowSlides();
		// The lesson button stays hidden while the container is open or while Human.isGetFish is
		// true.
		LessonButton.SetActive(false);
		}
		else if(FindObjectOfType<Human>().isGetFish)
        {
            LessonButton.SetActive(false);
            
        }
        else
        {
            LessonButton.SetActive(true);
        }
		switch(current_lesson)
		{
		// Lesson 0 ends once the Human is within 2 units of the target; the target is kept active
		// until then and destroyed when it is reached.
		case 0: if (Vector3.Distance (FindObjectOfType<Human> ().transform.position, Lessons [current_lesson].TargetObject.transform.position) < 2) {
							Destroy(Lessons[current_lesson].TargetObject);
							current_lesson++;
							LessonContainer.SetActive(true);
							ResetSlides();
						} else {
								Lessons [current_lesson].TargetObject.SetActive (true);
						}
			break;
		case 1:  if(FindObjectOfType<Human>().isTrowed)
						{
							current_lesson++;
							LessonContainer.SetActive(true);
							ResetSlides();
						}
						break;
		case 2: if(FindObjectOfType<Human>().isCathFish)
						{
							current_lesson++;
							LessonContainer.SetActive(true);
							ResetSlides();
						}
						break;
		case 3: if(FindObjectOfType<Human>().isGetFish)
						{
							current_lesson++;
							LessonContainer.SetActive(true);
							ResetSlides();
						}
						break;
		case 4: if(PlayerPrefs.GetInt("LEVEL",0) == 1)
						{
							current_lesson++;
							LessonContainer.SetActive(true);
							ResetSlides();
						}
						break;
		// Runs only once; afterwards current_lesson stays at 5 and the title shows the WELL_DONE
		// text.
		case 5: if(!lessons_done)
						{
							lessons_done= true;
							ResetSlides();
						}
						break;
		}
		
		
		
	}
	[System.Serializable]
	public class Lesson
    {
       public Sprite[] Images;
		public string Title;
		public string Description;
        public GameObject TargetObject;
		
	}
}
