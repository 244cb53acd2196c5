/*
 * Edits three static settings on RWG2.MathUtils.RoadCreator through text inputs: Axiom as text,
 * and LenMod and Level as integers. Each edit writes straight through to RoadCreator from its
 * change handler. OnOpen copies the current values back into the inputs, and GetBindingValue
 * exposes the same values by name through a lazily built static map. Names it does not match fall
 * back to the base implementation.
 */
using System.Collections.Generic;


public class XUiC_RWGLSystem : XUiController
{
	private XUiC_TextInput axiom;

    private XUiC_TextInput xRandomNum;

    private XUiC_TextInput levelNum;

    private static Dictionary<string, int> dictionary;

    private List<XUiC_LSystemRuleEntry> rules;

    private List<XUiC_LSystemRandomEntry> randoms;

    public override void Init()
    {
        base.Init();
        // The children with these ids must exist and be XUiC_TextInput; otherwise the cast or the
        // += throws during Init.
        this.axiom = (XUiC_TextInput)base.GetChildById("axiom");
        this.axiom.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(axiom_OnChangeHandler);

        this.xRandomNum = (XUiC_TextInput)base.GetChildById("xRandomNum");
        this.xRandomNum.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(xRandomNum_OnChangeHandler);

        this.levelNum = (XUiC_TextInput)base.GetChildById("levelNum");
        this.levelNum.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(levelNum_OnChangeHandler);
    }

    /// <summary>
    /// Text that does not parse, such as "3a", leaves Level unchanged. There is no range check, so
    /// "-5" is stored as -5.
    /// </summary>
    private void levelNum_OnChangeHandler(XUiController _sender, string _text)
    {
        int result = 0;
        if (int.TryParse(_text, out result))
        {
            RWG2.MathUtils.RoadCreator.Level = result;
        }
    }

    /// <summary>
    /// Uses the same parsing rule as levelNum: only whole integers reach LenMod.
    /// </summary>
    private void xRandomNum_OnChangeHandler(XUiController _sender, string _text)
    {
        int result = 0;
        if (int.TryParse(_text, out result))
        {
            RWG2.MathUtils.RoadCreator.LenMod = result;
        }
    }

    private void axiom_OnChangeHandler(XUiController _sender, string _text)
    {
        // The axiom is stored unparsed, exactly as typed.
        RWG2.MathUtils.RoadCreator.Axiom = _text;
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Refreshing on open makes the inputs show values that were changed elsewhere since the
        // last open.
        this.axiom.Text = RWG2.MathUtils.RoadCreator.Axiom;
        this.xRandomNum.Text = RWG2.MathUtils.RoadCreator.LenMod.ToString();
        this.levelNum.Text = RWG2.MathUtils.RoadCreator.Level.ToString();
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        string fieldName = binding.FieldName;
        if (fieldName != null)
        {
            // Built once and shared by every instance.
            if (XUiC_RWGLSystem.dictionary == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(4);
                dictionary.Add("axiom", 0);
                dictionary.Add("xRandomNum", 1);
                dictionary.Add("levelNum", 2);
                dictionary.Add("", 3);
                XUiC_RWGLSystem.dictionary = dictionary;
            }
            int fieldIndex;
            if (XUiC_RWGLSystem.dictionary.TryGetValue(fieldName, out fieldIndex))
            {
                switch (fieldIndex)
                {
                case 0:
                    // 公理
                    value = RWG2.MathUtils.RoadCreator.Axiom;
                    return true;
                case 1:
                    value = RWG2.MathUtils.RoadCreator.LenMod.ToString();
                    return true;
                case 2:
                    value = RWG2.MathUtils.RoadCreator.Level.ToString();
                    return true;
                case 3:
                    break;
                default:
                    break;
                }
            }
        }
        return base.GetBindingValue(ref value, binding);
    }
}
