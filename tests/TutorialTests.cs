/*
 * Plays the first round with the tutorial on, checking each prompt in order: two swipes, a held
 * fire, then a cannon step that stops time until wall_target is tapped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
    [Fact]
    public void TheFirstRoundTeachesMovesFireAndCannonThenSavesIt()
    {
        Launch();
        StartRound();
        Shows("[tutorialText(Clone)] SWIPE RIGHT TO CHANGE LANE");
        Do("swipe right", "wait 2");
        Shows("[tutorialText(Clone)] SWIPE LEFT TO GO BACK");
        Do("swipe left", "wait 2");
        Shows("[tutorialText(Clone)] HOLD TO FIRE THE MACHINE GUN");
        Do("hold debug_text 0.5", "wait 3");
        Shows("[tutorialText(Clone)] TAP THE TARGET BEHIND THE WALL TO FIRE THE CANNON");
        Assert.Equal(0, Time.timeScale);
        // While time is stopped, every main_parameters object present has type 2.
        Assert.Equal(new[] { 2 }, All<main_parameters>().Select(m => m.type).Distinct());
        Do("wait 1");
        Assert.Equal(0, Time.timeScale);
        Do("tap wall_target");
        Assert.Equal(1, Time.timeScale);
        Shows("[tutorialText(Clone)] GET READY!");
        Do("wait 2.5");
        Shows("[tutorialText(Clone)] GO!");
        // Completion is set only about a second after GO!, and then it is saved and wall_target is
        // gone.
        Assert.False(game_init.tutorialCompleted);
        Do("wait 1");
        Assert.True(game_init.tutorialCompleted);
        Assert.True(saveLoad.Load().tutorialCompleted);
        Assert.Null(GameObject.Find("wall_target"));
        NoErrors();
    }
}
