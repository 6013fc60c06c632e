public static class Parameters {
    public static int[] devNumber = { 10, 11 }; //chosenChar of the two developer characters
    public static string bankBalance = "bankBalance";
    public static int standardSaveMultiplier = 3; //saved amounts are multiplied by it
}
