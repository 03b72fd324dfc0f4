public class AnimalTests : GameTest { }
