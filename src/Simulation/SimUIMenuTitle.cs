/*
 * Holds the title bar's inspector-assigned label, back button, sprites, root widget and animation
 * and exposes them through getters, so SimCtrlMenuTitle can tween, dim and relabel the bar.
 */
#pragma warning disable 0109
using UnityEngine;

namespace Simulation {
// サブメニューのタイトル部分の制御
public class SimUIMenuTitle : MonoBehaviour {

    [SerializeField] UILabel  _labelTitle  = null;
    [SerializeField] SimUIButton _buttonBack = null;
    [SerializeField] Animation _animation = null;

    [SerializeField] UILabel  _labelBack = null;
    [SerializeField] UISprite _spriteBack = null;
    [SerializeField] UISprite _spriteDark = null;
    [SerializeField] UIWidget _widgetRoot = null;

    /// <summary>
    /// The only writable member; it reads and writes the label directly, with no cached copy.
    /// </summary>
    public string text
    {
        set {_labelTitle.text = value;}
        get {return _labelTitle.text;}
    }

    public SimUIButton buttonBack
    {
        get {return _buttonBack;}
    }

    public Animation animation
    {
        get {return _animation;}
    }

    public UILabel labelBack
    {
        get {return _labelBack;}
    }
    public UISprite spriteBack
    {
        get {return _spriteBack;}
    }
    public UISprite spriteDark
    {
        get {return _spriteDark;}
    }

    public UIWidget widgetRoot
    {
        get {return _widgetRoot;}
    }
}

} // Simulation
