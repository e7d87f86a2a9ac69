/*
 * A status plate for movie upload. It hides itself on Awake. Show displays the uploading text with
 * one clip. Success shows the finished text with another clip and destroys the object two seconds
 * later. Fail destroys it at once.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUILobiUploadInfo : MonoBehaviour
    {
        [SerializeField]
        private UILabel _labelText;

        [SerializeField]
        private Animation _anime;

        public void Awake()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);

            _labelText.text = SysTextData.GetText("lobi_uploading");
            _anime.Play("info_plate_01");
        }

        public void Success()
        {
            gameObject.SetActive(true);

            _labelText.text = SysTextData.GetText("lobi_upload_finish");
            _anime.Play("info_plate_02");

            Destroy(gameObject, 2.0f);
        }

        public void Fail()
        {
            Destroy(gameObject);
        }
    }
}
