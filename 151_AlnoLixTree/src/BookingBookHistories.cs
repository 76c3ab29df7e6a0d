namespace AlnoLix.Tree{
}
