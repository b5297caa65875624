using UnityEngine;
using System;
using System.Collections.Generic;

public class ModeEditorLocal : MonoBehaviour {
}
