// The tutorial steps that TutorialManager uses are the ones listed in ETutorialIndex_v37.
global using ETutorialIndex = ETutorialIndex_v37;
