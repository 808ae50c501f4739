/*
 * Fills a popup with one cat's details: Show stores the cat, activates the popup and writes its
 * formatted id, birth time, rarity name and rarity score into the text fields.
 */
using UnityEngine;
using System;

namespace TELRANOR 
{

  public class CatMoreInfoPopupController : MonoBehaviour
  {
    // [Editor Arguments]
    [SerializeField] private FormatedText idText;
    [SerializeField] private FormatedText timeOfBirthText;
    [SerializeField] private FormatedText rarityText;
    [SerializeField] private FormatedText rarityScoreText;
    [SerializeField] private FormatedText mutationText;
    [SerializeField] private FormatedText generationText;


    // [Runtime Arguments]
    private CatData catData;

    public void Show(CatData catData) {
      this.catData = catData;
      gameObject.SetActive(true);

      View();
    }


    private void View() {
      idText.SetText(NumberHelper.ToCatIdString(catData.Id));
      
      // createdTime holds DateTime ticks, as stored by AddNewCat, so it converts straight back;
      // the G format gives the general date and long time in the current culture.
      DateTime birthTime = new DateTime(catData.createdTime);
      timeOfBirthText.SetText(string.Format("{0:G}", birthTime));

      rarityText.SetText(GameEntry.Instance.gameSettingCommon.GetRarityName(catData.rarity, false));
      rarityScoreText.SetText(catData.rarityScore.ToString());
    }
  }
}
