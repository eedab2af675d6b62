/*
 * Runs a debug console panel that shows a publish log and sends slash-prefixed text commands to
 * the server. V_Create binds the child widgets and leaves the panel hidden. Clicks routed through
 * V_OnNguiWndEvent reach the command, clear and scroll handlers. Log text comes in through
 * printPublishLog and outputWaterResult, which append to the on-screen label and to the two string
 * records, and checkClearData empties all three together. executeStrCommand is public, so commands
 * can also be sent without using the popup.
 */
using System;
using UnityEngine;

public class cs_ngui_gm_publish : cs_ngui_base
{
    private GameObject _button_x;
    private GameObject _background;
    private GameObject _GM_cmd;
    private GameObject _GM_publishLog;
    private UILabel _label_log_content;
    private GameObject _button_printToWeb;
    private GameObject _button_gridData;
    private GameObject _button_clear;
    private GameObject _button_bottom;
    private UIScrollBar _uiScrollBar;

    private GameObject _button_cmd_enter;
    private UILabel _label_cmd;
    private UIPopupList _popup_list;
    private UIInput _cmd_input;

    /// <summary>
    /// Holds every data string passed to outputWaterResult, each followed by '*'; only
    /// checkClearData resets it.
    /// </summary>
    private string _str_Water_record = string.Empty;
    /// <summary>
    /// Raw, unconverted copy of everything printPublishLog accepted, joined with no separator.
    /// </summary>
    private string _str_log_record = string.Empty;

    public cs_ngui_gm_publish() : base(true, false)
    {
        _prefabName = "GM_Publish/panel_publish_log_menu";
        _pixelPerfect = false;
    }

    //=========================================================================
    protected override void V_Create()
    {
        // Widgets are found by path under the prefab, so renaming a child in the prefab breaks
        // these bindings.
        _button_x = bindGameObject("button_x");
        _background = bindGameObject("background");
        _GM_cmd = bindGameObject("GM_cmd");
        _button_cmd_enter = bindGameObject("GM_cmd/button_cmd");
        _label_cmd = bindLabel("GM_cmd/cmd/Label_cmd");
        _popup_list = bindGameObject("GM_cmd/cmd").GetComponent<UIPopupList>();
        // Picking a popup entry copies it into both the visible label and the input, so the enter
        // button below sends the chosen command.
        EventDelegate.Add(_popup_list.onChange, myPopupListOnValueChange);
        _cmd_input = bindGameObject("GM_cmd/cmd/Sprite").GetComponent<UIInput>();

        _GM_publishLog = bindGameObject("GM_publishLog");
        _label_log_content = bindLabel("GM_publishLog/obj_scroll_view/data_content");
        _uiScrollBar = bindGameObject("GM_publishLog/obj_scroll_bar").GetComponent<UIScrollBar>();
        _button_printToWeb = bindGameObject("GM_publishLog/button_printToWeb");
        _button_gridData = bindGameObject("GM_publishLog/button_gridData");
        _button_clear = bindGameObject("GM_publishLog/button_clear");
        _button_bottom = bindGameObject("GM_publishLog/button_bottom");

        // Both buttons start hidden; outputWaterResult later shows the grid-data one.
        _button_printToWeb.SetActive(false);
        _button_gridData.SetActive(false);

        // The panel starts closed; enablePanel toggles only the four root widgets it lists.
        enablePanel(false);
    }

    private void myPopupListOnValueChange()
    {
        _label_cmd.text = UIPopupList.current.value;
        _cmd_input.value = UIPopupList.current.value;
    }
    //=========================================================================
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Each button test below is a separate if rather than else-if, so one click runs every
        // handler whose object matches; true is returned for every event.
        if (e.evnetType == NguiEventType.onClick)
        {
            // Clicks on the enter button are ignored while the command group is hidden.
            if(_GM_cmd.activeSelf)
                checkCmdEvent(e);

            if (e.fromGameObj.Equals(_button_x))
            {
                enablePanel(false);
            }
            if (e.fromGameObj.Equals(_button_printToWeb))
            {
                checkOpenDialog(e);
            }
            if (e.fromGameObj.Equals(_button_gridData))
            {
                checkOpenGridData(e);
            }
            if (e.fromGameObj.Equals(_button_clear))
            {
                checkClearData(e);
            }
            if (e.fromGameObj.Equals(_button_bottom))
            {
                checkToBottom(e);
            }
        }

        return true;
    }

    public void enablePanel(bool isPanelOpen)
    {
        _GM_cmd.SetActive(isPanelOpen);
        _background.SetActive(isPanelOpen);
        _GM_publishLog.SetActive(isPanelOpen);
        _button_x.SetActive(isPanelOpen);
    }

    private void checkOpenDialog(aNguiEvent e)
    {

    }

    private void checkOpenGridData(aNguiEvent e)
    {

    }

    private void checkToBottom(aNguiEvent e)
    {
        // Moves the scroll bar to the end of its 0 to 1 range, the same position printPublishLog
        // jumps to after appending.
        _uiScrollBar.value = 1f;
    }

    private void checkCmdEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_cmd_enter))
        {
            // The command is read from the label, not the input field. The label is cleared before
            // sending, so a second click sends nothing until a new entry is chosen.
            string command = _label_cmd.text;
            _label_cmd.text = string.Empty;
            executeStrCommand(command);
        }
    }

    private void checkClearData(aNguiEvent e)
    {
        _str_log_record = string.Empty;
        _str_Water_record = string.Empty;
        _label_log_content.text = string.Empty;
    }

    public void outputWaterResult(int type, string data, string note)
    {
        // Closes the panel first; the label and record are still updated while it is hidden.
        enablePanel(false);
        _button_gridData.SetActive(true);
        // The record grows on every call, whatever the type.
        _str_Water_record = _str_Water_record + data + "*";

        if (type == 2)
        {
            // Example: type 2 with data "5__7" and note "ok" splits into "5" and "7", since empty
            // pieces are dropped. It appends "Data 1 : 5", "Data 2 : 7", "Server Note : ok" and
            // two blank lines.
            string[] datacount = data.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

            int i = 0;

            foreach (string a in datacount)
            {
                i++;
                _label_log_content.text += "Data " + i.ToString() + " : " + a + "\n";
            }

            _label_log_content.text += "Server Note : " + note + "\n";
            _label_log_content.text += "\n\n";
        }
    }

    public void printPublishLog(string data)
    {
        // Null or empty input changes nothing, not even the scroll position.
        if (string.IsNullOrEmpty(data))
            return;

        // Text reaches the label only when GameConfig.IsFC() is true, after tab alignment and with
        // a newline added; the record below gets the raw text either way.
        if (GameConfig.IsFC())
            _label_log_content.text += convertTabToSpace(data) + "\n";
        
        _str_log_record += data;
        _uiScrollBar.value = 1f;
    }
    //===========================================================================
    protected override void V_Destroy()
    { 
    }
    //===========================================================================

    /// <summary>
    /// Gm command 改用此方法執行
    /// "/" + command string
    /// </summary>
    /// <param name="command"> Gm command 完整指定與相應參數</param>
    public void executeStrCommand(string command)
    {
        // A command needs more than two characters and a leading '/'. Anything else, such as "/a",
        // falls through to the fixed error line appended at the end.
        if (string.IsNullOrEmpty(command))
        {
            return;
        }

        if(command.Length > 2)
        {
            if (command[0].Equals('/'))
            {
                // Example: "/abc\r" becomes "abc", which is sent and echoed as "exec > abc".
                string strData = command.Substring(1);
                strData = strData.Replace("\r", string.Empty);
                cs_net_sender.getInstance.sendStrCommand(strData);

                _label_log_content.text += "exec > " + strData + "\n";
                return;
            }
        }

        _label_log_content.text += "外版不提供內版使用的GM指令 or 指令輸入有誤\n";

    }



    public string convertTabToSpace(string data)
    {
        // Text without tabs is returned unchanged.
        if (data.IndexOf("\t") == -1)
            return data;

        //last word count of per row
        int maxWordCount = 16;
        string conversionData = string.Empty;

        // Empty pieces are dropped, so consecutive tabs act as a single tab.
        string[] wordByRow = data.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string word in wordByRow)
        {
            string wordBuffer = word;
            int curWordCount = 0;

            int n_rIndex = wordBuffer.IndexOf("\n");

            // Text up to and including the first newline in a piece is copied unpadded; only the
            // remainder is aligned.
            if(n_rIndex != -1)
            {
                conversionData += wordBuffer.Substring(0, n_rIndex + 1);
                wordBuffer = word.Substring(n_rIndex + 1, wordBuffer.Length - n_rIndex - 1);
            }

            // Each remainder is right-aligned in a 16-byte column: if "ab" counts as 2 bytes it
            // gets 14 spaces in front. A remainder over 16 bytes is left out, though its copied
            // pre-newline part stays.
            curWordCount = countWordByte(wordBuffer);

            if ((maxWordCount - curWordCount) < 0)
                continue;

            for (int i = 0; i < (maxWordCount - curWordCount); i++)
            {
                conversionData += " ";
            }

            conversionData += wordBuffer;
        }

        return conversionData;
    }

    private int countWordByte(string countWord)
    {
        int countWordByte = 0;

        for (int i = 0; i < countWord.Length; i++)
        {
            // Width comes from Encoding.Default, which is platform-dependent, so one character may
            // count as several bytes and take more column room.
            countWordByte += System.Text.Encoding.Default.GetBytes(countWord.Substring(i, 1)).Length;
        }

        return countWordByte;
    }
}
