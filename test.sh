#!/bin/bash
# Builds CAS, serves a copy of it with a fresh database on 127.0.0.1:18080 and drives each page
# and action with curl, reading the database with sqlite3.
cd "$(dirname "$0")"
out=$(dotnet build src -nologo -v q) || { echo "$out"; exit 1; }
app=$(mktemp -d)
cp -r src/bin src/Views src/Web.config src/Global.asax "$app" && mkdir "$app/App_Data"
APP=$app PORT=18080 ./start.sh > "$app/log" 2>&1 &
trap 'kill %1; wait; rm -rf "$app"' EXIT
base=http://127.0.0.1:18080 pass=0 fail=0
for i in $(seq 90); do curl -sf $base/Home/Index > /dev/null && break; sleep 1; done

ok() { if [ $? = 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }
get() { curl -sSL -b "$app/cookies" -c "$app/cookies" "$base/$1" "${@:2}"; }
landing() { get "$@" -o /dev/null -w '%{url_effective}'; }
sql() { sqlite3 "$app/App_Data/Database1.sqlite" "$1"; }
# The fields of the form on a page, as curl arguments: an empty field gets PREFIX and its own name.
form() { get "$1" | grep -o 'name="[^"]*"[^>]*value="[^"]*"' | sed "s/^name=\"\([^\"]*\)\".*value=\"\"/\1=$2\1/; s/^name=\"\([^\"]*\)\".*value=\"\(.*\)\"/\1=\2/" | sed 's/^/--data-urlencode\n/'; }
login() { landing Home/VerifyLogin -d "Username=$1&Password=$2"; }

[[ $(get /) == *"<h2>Home</h2>"* ]]; ok "start: / shows the home page"
# Public pages
for page in Home/AboutUs Home/GoToLogin Home/OurWork Home/Contact Home/GoToRegistration Home/PostAd Home/Upload Home/ABC Shortcodes; do
    [[ $(get /) == *"\"/$page\""* && $(get $page) == "<h2>"* ]]; ok "public page $page"
done
[[ $(landing Home/AddAdmin) == */Home/Index ]]; ok "AddAdmin goes to its Index"

# Registration
mapfile -t fields < <(form "Home/Business_Profile_Reg?mem=Gold" b)
[[ $(landing Home/Submit_Result "${fields[@]}") == */Home/GoToLogin ]]; ok "registration ends on the log-in page"
[[ $(sql "select Roll from Users where Username='bUsername' and Password='bPassword'") == User &&
   $(sql "select User_ID, Membership, Roll, FName, Email, Org_Name, CardNo, ExpirationDate from Business_Profile where CreationDate like '%/%'") == "1|Gold|User|bFName|bEmail|bOrg_Name|bCardNo|bExpirationDate" ]]; ok "business user stored"
mapfile -t fields < <(form "Home/Public_Profile_Reg?mem=Free" p | sed 's/^Roll=User$/Roll=Admin/')
get Home/Submit_Data "${fields[@]}" > /dev/null
[[ $(sql "select Roll from Users where Username='pUsername'") == User &&
   $(sql "select User_ID, Membership, Roll, LName, PostalCode from Public_Profile where CreationDate like '%/%'") == "2|Free|User|pLName|pPostalCode" ]]; ok "public user stored, a requested Admin roll as User"
[[ $(get "Home/CheckUserName?Username=bUsername") == true && $(get "Home/CheckUserName?Username=nobody") == false ]]; ok "user name check"

# Log-in
sql "insert into Users (Username, Password, Roll) values ('root', 'secret', 'Admin')"
[[ $(get Home/GoToLogin) == *"action=\"/Home/VerifyLogin\""*"name=\"Password\""* && $(login root secret) == */Admin/Index ]]; ok "admin lands on Admin/Index"
[[ $(get Home/VerifyLogin -d "Username=root&Password=wrong") == *"Username and password is incorrect."* ]]; ok "wrong password refused"
[[ $(login bUsername bPassword) == */User/HomePage && $(get User/HomePage) == *"Welcome bUsername"* ]]; ok "user lands on a home page with their name"
[[ $(curl -s $base/Admin/DeleteBusinessUser/1 -w '%{redirect_url}') == */Home/GoToLogin && $(landing Admin/DeleteBusinessUser/1) == */Home/GoToLogin &&
   $(sql "select count(*) from Business_Profile") == 1 ]]; ok "neither a visitor nor a user may delete users"

# Administration
[[ $(login root secret) == */Admin/Index && $(landing Admin/AdminProfile) == */Admin ]]; ok "AdminProfile goes to its Index"
for page in ViewBusinessUsers ViewPublicUsers ViewAllFeeds AddCategory ViewCategories DeleteCategory AccountSettings; do
    [[ $(get Admin/Index) == *"\"/Admin/$page\""* && $(get Admin/$page) == *"<h2>"* ]]; ok "admin page $page"
done

# Business and public users
for kind in Business:B:b Public:P:p; do
    IFS=: read -r name letter prefix <<< "$kind"
    [[ $(get Admin/View${name}Users) == *"${prefix}Username"*"/Admin/Edit${name}User/1"* ]]; ok "$name users listed"
    mapfile -t fields < <(form Admin/Edit${name}User/1 | sed "s/^Username=.*/Username=new$prefix/")
    get Admin/Edit${letter}User "${fields[@]}" > /dev/null
    [[ $(sql "select Username, Password from ${name}_Profile") == "new$prefix|${prefix}Password" && $(login new$prefix ${prefix}Password) == */User/HomePage ]]; ok "$name user edited with its Users row"
    login root secret > /dev/null
    uid=$(sql "select User_ID from ${name}_Profile")
    get Admin/Delete${name}User/1 > /dev/null
    [[ $(sql "select count(*) from ${name}_Profile; select count(*) from Users where Id=$uid") == $'0\n0' ]]; ok "$name user deleted with its Users row"
done

# Ads
sql "insert into Advertisements default values"
[[ $(get Admin/ViewAllFeeds) == *"/Admin/DeleteAd/1"* ]]; ok "ads listed"
get Admin/DeleteAd/1 > /dev/null
[[ $(sql "select count(*) from Advertisements") == 0 ]]; ok "ad deleted"

# Categories
get Admin/ItemAdded -d "NewCategory=Cars&NewSub=Sedan&EditCategory=" > /dev/null
get Admin/ItemAdded -d "NewCategory=&NewSub=Coupe&EditCategory=Cars" > /dev/null
[[ $(sql "select Name, SubName from Parent_Category join Sub_Category on Parent_Category_ID = Parent_Category.Id") == $'Cars|Sedan\nCars|Coupe' ]]; ok "category and sub-categories added"
[[ $(get Admin/ViewCategories) == *Sedan*Coupe* && $(get Admin/DeleteCategory) == *'action="/Admin/DeleteSelectedCat/1"'*'value="2"'* ]]; ok "categories shown with delete forms"
get Admin/DeleteSelectedCat/2 -d subCat=2 > /dev/null
get Admin/DeleteSelectedCat/1 -d subCat=2 > /dev/null
[[ $(sql "select SubName from Sub_Category") == Sedan ]]; ok "only the chosen sub-category of that category is deleted"

echo "$pass passed, $fail failed"
[ $fail = 0 ]
