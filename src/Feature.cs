/*
 * Groups systems under the Entitas Systems base; the name argument is unused.
 */
using Entitas;

public class Feature : Systems {
    public Feature(string name) {
    }

    public Feature() {
    }
}
