/*
 * Configures one Filler with type, property, ignore, interface and nested setups, fills an IPet,
 * and returns the failed-check count.
 */
#:project ../src
using ObjectFiller;

var filler = new Filler();
filler.Setup().RandomizerForType(() => 42)
    .RandomizerForProperty<Pet, string?>(() => "Rex", p => p.Name, p => p.Nick)
    .IgnoreProperties<Pet>(p => p.Legs)
    .RegisterInterface<IPet, Pet>()
    .SetupForType<Toy>(() => new Filler().Setup().RandomizerForType(() => 7));
var pet = (Pet)filler.Fill<IPet>();
// Legs stays 4 because its entry is null. Toy.Size is 7 because Toy is filled by the inner filler,
// not this one's 42.
bool[] checks = { pet.Age == 42, pet.Name + pet.Nick == "RexRex", pet.Legs == 4, pet.Toy!.Size == 7 };
var failed = checks.Count(c => !c);
Console.WriteLine($"{checks.Length - failed} passed, {failed} failed");
// The top-level return becomes the exit code, so zero means every check passed.
return failed;

interface IPet { }
class Pet : IPet { public string? Name { get; set; } public string? Nick { get; set; } public int Age { get; set; } public int Legs { get; set; } = 4; public Toy? Toy { get; set; } }
class Toy { public int Size { get; set; } }
