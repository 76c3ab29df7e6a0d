// The workspace inventory classes (WorkSpaceApplicationType and its solution and site-collection entries) are the
// Dorveren.ElmeRio.ISA classes that stand in 078_DorverenElmeRioSharePointUtiliti/src/ISA.
global using Dorveren.ElmeRio.ISA;
