/*
 * Shows one stat of the selected weapon: its upgrade level as a row of lit boxes, and its current
 * value as text. updateValues reads static Weapon and DeadHunter fields each time, so it has to be
 * called again whenever they change for the display to follow.
 */
using UnityEngine;

public class ProgressBarSelected : MonoBehaviour
{
    public Renderer[] boxes;

    public int valor;

    public bool show_power;
    public bool show_stability;
    public bool show_zoom;
    public bool show_capacity;

    public tk2dTextMesh value_text;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateValues()
    {
        string v_text = string.Empty;

        // If more than one show flag is set, each branch redraws the bar in turn, so the last set
        // flag decides both the bar and the text.
        if (show_power) {
            updateBar(Weapon.selected_status_upgrade_power);
            v_text = Weapon.selected_actual_power + string.Empty;
        }
        if (show_stability) {
            updateBar(Weapon.selected_status_upgrade_stability);
            // Stability is shown inverted as a percentage of the maximum: a lower stored value
            // gives a higher percentage.
            v_text = 100 - Mathf.CeilToInt(100 * (Weapon.selected_actual_stability / DeadHunter.stability_max_value)) + "%";   //stability%
        }
        if (show_zoom) {
            updateBar(Weapon.selected_status_upgrade_zoom);
            // The zoom text is half the gap below the maximum zoom, so a gap of 4 reads "2x".
            v_text = (DeadHunter.zoom_max_value - Weapon.selected_actual_zoom) * 0.5f + "x";
        }
        if (show_capacity) {
            updateBar(Weapon.selected_status_upgrade_capacity);
            v_text = Weapon.selected_actual_capacity + string.Empty;
        }
        if (value_text){
            value_text.text = v_text;
            value_text.Commit();
        }
    }

    /// <summary>
    /// This uses the same rule as ProgressBar: box a is lit while valor &gt;= a.
    /// </summary>
    private void updateBar(int newvalue){
        valor = newvalue;
        for (int a=0; a<boxes.Length; a++) {
            if(valor>=a){
                boxes[a].enabled = true;
            }else{
                boxes[a].enabled = false;
            }
        }
    }
}
