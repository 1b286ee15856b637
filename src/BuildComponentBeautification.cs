/*
 * Build component tagged with a beautification type; its init method is empty.
 */
using UnityEngine;

public class BuildComponentBeautification : BuildComponent {
    
    public enum TYPE { HOUSEPLANT, DEMOMONUMENT = 1234 }

    public TYPE Type;

    public void InitBuildComponentBeautificatio()
    {
        
    }
	
}
