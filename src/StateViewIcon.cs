using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// Shows one main stat as an icon, a boxed icon and a slider whose fill colour follows danger
    /// bands read from PlayerStateData rows matching this GameObject's name.
    /// </summary>
    public class StateViewIcon : MonoBehaviour
    {
        public Image ImgIcon;
        public Image ImgBox;
        public Text txtState;

        public Image MainStat;
        public Image MainStatimg;

        public Slider statSlider;
        public Image sliderImg;

        public Sprite[] IconSprite = new Sprite[3];
        /// <summary>
        /// Color takes 0..1 floats, so the 0..255 components are divided by 255.
        /// </summary>
        Color FluorescentPink = new Color(1f, 0f, 141f / 255f, 1f);
        Color Orange = new Color(1f, 0.64f, 0);

        public List<DangerValue> minMaxValue = new List<DangerValue>();
        void Awake()
        {
            ImgIcon = gameObject.transform.Find("Icon/Image").GetComponent<Image>();
            ImgBox = gameObject.transform.Find("Icon").GetComponent<Image>();
            txtState = gameObject.transform.Find("Text").GetComponent<Text>();
            // The path under the root uses this GameObject's name, so the name must match a child
            // of inGame/MainState or Find returns null and this line throws.
            MainStat = gameObject.transform.root.Find("inGame/MainState/"+gameObject.name).GetComponent<Image>();
            MainStatimg = MainStat.transform.Find("Image").GetComponent<Image>();
            statSlider = gameObject.transform.Find("Slider").GetComponent<Slider>();
            sliderImg = statSlider.transform.Find("mask/Image").GetComponent<Image>();

        }
        // Start is called before the first frame update
        void Start()
        {
            vlaueInit();
            sliderImg.color = FluorescentPink;
        }
        
        /// <summary>
        /// Adds one band per matching row and never clears the list, so calling it again duplicates
        /// every band.
        /// </summary>
        public void vlaueInit()
        {
            for(int i=0; i< GameSystem.Instance.PlayerStateData.Count; i ++)
            {
                if(GameSystem.Instance.PlayerStateData[i]["MAINSTAT"].Equals(this.gameObject.name))
                {
                    DangerValue band = new DangerValue();
                    band.Danger = int.Parse(GameSystem.Instance.PlayerStateData[i]["DANGER"].ToString());
                    band.value = new int[2] { int.Parse(GameSystem.Instance.PlayerStateData[i]["MIN"].ToString()), int.Parse(GameSystem.Instance.PlayerStateData[i]["MAX"].ToString()) };
                    minMaxValue.Add(band);
                }
            }
        }
        
        public void SliderInit(int MaxValue, int MinValue)
        {
            statSlider.maxValue = MaxValue;
            statSlider.minValue = MinValue;
        }

        public void SliderValue(int value)
        {
            statSlider.value = value;
            FillColorChange();
        }

        public void FillColorChange()
        {
            int danger = 0;
            int min = 0;
            int max= 0;
            for(int i=0; i < minMaxValue.Count; i++)
            {
                // Bands are closed at both ends, so a value equal to the lowest MIN takes the lowest
                // band; the first matching band wins.
                if (statSlider.value >= minMaxValue[i].value[0] && statSlider.value <= minMaxValue[i].value[1])
                {
                    danger = minMaxValue[i].Danger;
                    min = minMaxValue[i].value[0];
                    max = minMaxValue[i].value[1];
                    break;
                }
            }
            // With no band matched, danger and max stay 0 and case 0 divides by zero; a float
            // divide gives NaN or infinity rather than throwing.
            switch (danger)
            {
                case 0:
                    // The ratio is the value's position inside the band; e.g. value 30 in band
                    // 20..40 gives 0.5.
                    sliderImg.color = Color.Lerp(Color.green, Color.gray, (statSlider.value - min) / (float)(max - min));
                    break;
                case 1:
                    sliderImg.color = Color.Lerp(Color.gray, Orange, (statSlider.value - min) / (float)(max - min));
                    break;
                case 2:
                    sliderImg.color = Color.Lerp(Orange, Color.red, (statSlider.value - min) / (float)(max - min));
                    break;
                case 3:
                    sliderImg.color = Color.Lerp(Color.red, FluorescentPink, (statSlider.value - min) / (float)(max - min));
                    break;
            }
        }

        // 0 불안 1 변화 2 위험 3 절정
        public void ChangeIcon(int danger)
        {
            // Only levels 2 and 3 also show the main-state badge; IconSprite must hold at least
            // danger+1 sprites.
            if(danger > 1)
            {
                MainStat.gameObject.SetActive(true);
                MainStatimg.sprite = IconSprite[danger];
                MainStat.sprite = StateViewChange.Instance.BoxChange(danger);
            }else
            {
                MainStat.gameObject.SetActive(false);
            }
            ImgIcon.sprite = IconSprite[danger];
            ImgBox.sprite = StateViewChange.Instance.BoxChange(danger);
        }
        public void ChangeText(string str)
        {
            txtState.text = str;
        }
    }
