/*
 * Adds nothing to PanelEffect, giving the background panel its own type.
 */
using UnityEngine;

public class PanelBackground : PanelEffect {

    

}
