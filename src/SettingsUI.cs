using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


///<Summary>
/// Setting UI
///</Summary>
public class SettingsUI : UIBase
{
}
