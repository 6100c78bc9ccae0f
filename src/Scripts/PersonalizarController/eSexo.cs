// The avatar's sex as the selectors compare PlayerPrefs "Sexo" with it.
public enum eSexo {
	HOMBRE = 0,
	MUJER = 1
}
