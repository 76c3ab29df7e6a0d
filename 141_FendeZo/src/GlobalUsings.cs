// The tree's classes stand in two namespaces, FendeZo and AlnoLix_ComTree60 (the name COM clients import
// the type library under), and the factory names them also as AlnoLix_Tools: all three are one tree.
global using AlnoLix_ComTree60;
global using FendeZo;
global using AlnoLix_Tools = FendeZo;
